using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One brick of the path. Bricks are linked through Prev and Next; the first brick's Prev and the
/// last brick's Next are the brick itself. Items stand on its top and are filed as collectibles or
/// obstacles, which is where the player's collision checks look.
/// </summary>
public class BrickObject : MonoBehaviour
{
    /// <summary>
    /// Inspector developers.
    /// </summary>
    public BrickObject Prev;
    public BrickObject Next;

    public List<GameObject> CollectiblesList = new List<GameObject>();
    public List<GameObject> ObstaclesList = new List<GameObject>();

    /// <summary>
    /// The world point at the middle of the brick's top, where the ball and items stand.
    /// </summary>
    public Vector3 TopCenter
    {
        get { return transform.position + new Vector3(0, transform.lossyScale.y / 2f, 0); }
    }

    /// <summary>
    /// Stands the item on the top center, parents it to this brick, files it under obstacles or
    /// collectibles and tells it it was added. Safe before this brick or the item is awake.
    /// </summary>
    /// <param name="i_GameItem">The item to place.</param>
    public void AddGameItem(GameItem i_GameItem)
    {
        // An item moved here from another brick (the tutorial hint) leaves that brick's lists.
        BrickObject previousBrickObject = i_GameItem.AttachedBrickObject;
        if (previousBrickObject != null && previousBrickObject != this)
        {
            previousBrickObject.CollectiblesList.Remove(i_GameItem.gameObject);
            previousBrickObject.ObstaclesList.Remove(i_GameItem.gameObject);
        }

        i_GameItem.transform.position = TopCenter;
        i_GameItem.transform.SetParent(transform, true);
        i_GameItem.AttachedBrickObject = this;

        if (i_GameItem is Obstacle)
        {
            ObstaclesList.Add(i_GameItem.gameObject);
        }
        else
        {
            CollectiblesList.Add(i_GameItem.gameObject);
        }

        i_GameItem.OnGameItemAdded();
    }

    /// <summary>
    /// Takes the item off this brick and tells it it was removed (which hides and parks it).
    /// </summary>
    /// <param name="i_GameItem">The item to take off.</param>
    public void RemoveGameObject(GameItem i_GameItem)
    {
        CollectiblesList.Remove(i_GameItem.gameObject);
        ObstaclesList.Remove(i_GameItem.gameObject);

        i_GameItem.OnGameItemRemoved();
    }

    /// <summary>
    /// True when nothing stands on this brick.
    /// </summary>
    public bool IsItemFree()
    {
        return CollectiblesList.Count == 0 && ObstaclesList.Count == 0;
    }

    /// <summary>
    /// True when nothing stands on either neighbour. At an end of the path the neighbour is this
    /// brick.
    /// </summary>
    public bool IsPrevAndNextItemFree()
    {
        return (Prev == null || Prev.IsItemFree()) && (Next == null || Next.IsItemFree());
    }
}
