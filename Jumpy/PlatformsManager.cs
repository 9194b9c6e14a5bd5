using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the high score level's path endless: once the ball lands two platforms above the lowest,
/// the lowest platform is cleared, moved above the top one and linked after its last brick.
/// </summary>
public class PlatformsManager : MonoBehaviour
{
    /// <summary>
    /// Inspector developers: the platforms from the lowest to the top.
    /// </summary>
    public List<Platform> PlatformsList = new List<Platform>();

    /// <summary>
    /// Private members.
    /// </summary>
    private const float k_ColorTweenDuration = 1f;
    private int m_PlatformsAddedCount;

    void Start()
    {
        // The platforms already in the scene count as added, so the first recycled one is number
        // PlatformsList.Count, after WorldGenerator's 0 to Count - 1.
        m_PlatformsAddedCount = PlatformsList.Count;

        JumpyEvents.OnLandedOnBrick += onLandedOnBrick;
    }

    /// <summary>
    /// Colors every brick of every platform: tops in TopColor, sides in SideColor.
    /// </summary>
    /// <param name="i_BrickColor">The colors.</param>
    /// <param name="i_IsAnimated">Tween to the colors when true, set them at once otherwise.</param>
    public void ChangeBricksColor(BrickColor i_BrickColor, bool i_IsAnimated)
    {
        for (int i = 0; i < PlatformsList.Count; i++)
        {
            List<BrickObject> bricksList = PlatformsList[i].BricksList;
            for (int j = 0; j < bricksList.Count; j++)
            {
                changeRendererColor(bricksList[j].GetComponent<MeshRenderer>(), i_BrickColor.SideColor, i_IsAnimated);

                Transform top = bricksList[j].transform.Find("Top");
                if (top != null)
                {
                    changeRendererColor(top.GetComponent<MeshRenderer>(), i_BrickColor.TopColor, i_IsAnimated);
                }
            }
        }
    }

    private void changeRendererColor(MeshRenderer i_MeshRenderer, Color i_Color, bool i_IsAnimated)
    {
        // A renderer already in the color is left alone, so repeated calls start no new tweens.
        if (i_MeshRenderer == null || i_MeshRenderer.material.color == i_Color)
        {
            return;
        }

        if (i_IsAnimated)
        {
            i_MeshRenderer.material.DOColor(i_Color, k_ColorTweenDuration);
        }
        else
        {
            i_MeshRenderer.material.color = i_Color;
        }
    }

    private void onLandedOnBrick(BrickObject i_BrickObject)
    {
        Platform platform = i_BrickObject.GetComponentInParent<Platform>();

        // Each recycle lowers the platform's index by one, so a jump that skipped a platform
        // recycles twice.
        while (platform != null && PlatformsList.Count > 2 && PlatformsList.IndexOf(platform) >= 2)
        {
            recycleLowestPlatform();
        }
    }

    private void recycleLowestPlatform()
    {
        Platform lowest = PlatformsList[0];
        Platform top = PlatformsList[PlatformsList.Count - 1];
        Platform belowTop = PlatformsList[PlatformsList.Count - 2];

        removeGameItems(lowest);

        // The step between the two top platforms is repeated, which keeps the zigzag of the path.
        lowest.transform.position = top.transform.position + (top.transform.position - belowTop.transform.position);

        PlatformsList.RemoveAt(0);
        PlatformsList.Add(lowest);

        // The path now starts at the new lowest platform and ends at the moved one.
        BrickObject topLastBrick = top.BricksList[top.BricksList.Count - 1];
        BrickObject firstBrick = lowest.BricksList[0];
        BrickObject lastBrick = lowest.BricksList[lowest.BricksList.Count - 1];
        topLastBrick.Next = firstBrick;
        firstBrick.Prev = topLastBrick;
        lastBrick.Next = lastBrick;
        BrickObject pathFirstBrick = PlatformsList[0].BricksList[0];
        pathFirstBrick.Prev = pathFirstBrick;

        int platformNumber = m_PlatformsAddedCount;
        m_PlatformsAddedCount++;

        JumpyEvents.OnNewPlatformAdded?.Invoke(lowest, platformNumber);
        JumpyEvents.LevelLayoutUpdateLastBrick.InvokeSafe(lastBrick);
    }

    /// <summary>
    /// An item from a pool goes back through its OnGameItemBecameInvisible callback (which takes it
    /// off its brick); any other item is taken off directly.
    /// </summary>
    private void removeGameItems(Platform i_Platform)
    {
        for (int i = 0; i < i_Platform.BricksList.Count; i++)
        {
            BrickObject brickObject = i_Platform.BricksList[i];
            List<GameObject> items = new List<GameObject>(brickObject.CollectiblesList);
            items.AddRange(brickObject.ObstaclesList);

            for (int j = 0; j < items.Count; j++)
            {
                GameItem gameItem = items[j].GetComponent<GameItem>();
                if (gameItem.OnGameItemBecameInvisible != null)
                {
                    gameItem.OnGameItemBecameInvisible(gameItem);
                }
                else
                {
                    brickObject.RemoveGameObject(gameItem);
                }
            }
        }
    }
}
