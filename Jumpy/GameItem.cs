using DG.Tweening;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// This class represent a generic game item object, e.g. collectbible, enemy, ground object and so on.
/// You can attach a brick object to game item if it is special item that needs to imporve frame rate sometime.
/// </summary>
public class GameItem : MonoBehaviour
{
    /// <summary>
    /// Inspector Developers
    /// </summary>
    public BrickObject AttachedBrickObject;

    /// <summary>
    /// Events
    /// </summary>
    public Action<GameItem> OnGameItemBecameVisible;
    public Action<GameItem> OnGameItemBecameInvisible;

    /// <summary>
    /// Waits for the end of the first frame before broadcasting to this object and its children.
    /// This is skipped in the high score level.
    /// </summary>
    private IEnumerator Start()
    {
        yield return new WaitForEndOfFrame();

        if (SceneManager.GetActiveScene().name != Constants.HighScoreLevelName)
        {
            // Receivers are optional, so objects without the method are ignored.
            BroadcastMessage("OnGameItemAddedBroadCast", SendMessageOptions.DontRequireReceiver);
        }
    }

    public virtual void OnGameItemAdded()
    {
        BroadcastMessage("OnGameItemAddedBroadCast", SendMessageOptions.DontRequireReceiver);
        OnGameItemBecameVisible.InvokeSafe(this);
    }

    /// <summary>
    /// Hides the item and parks it at x = -20 rather than destroying it. OnGameItemAdded can bring
    /// it back.
    /// </summary>
    public virtual void OnGameItemRemoved()
    {
        BroadcastMessage("OnGameItemRemovedBroadCast", SendMessageOptions.DontRequireReceiver);
        gameObject.SetLayerRecursively("Hidden");
        this.transform.position = new Vector3(-20, 0, 0);
        OnGameItemBecameInvisible.InvokeSafe(this);
    }

    public void DisableFloaterBroadcast()
    {
        BroadcastMessage("DisableFloater", SendMessageOptions.DontRequireReceiver);
    }

    public void DisableRotatorBroadcast()
    {
        BroadcastMessage("DisableRotator", SendMessageOptions.DontRequireReceiver);
    }
}
