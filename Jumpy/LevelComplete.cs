/*
 * On a hit, the object whose collider was passed in, which is the player when CollisionManager
 * calls it, has its collider disabled. It sinks one unit over half a second, is then deactivated,
 * and GameManager reports the win.
 */
using DG.Tweening;
using UnityEngine;

public class LevelComplete : MonoBehaviour, IColliderable
{
    #region Public Methods
    public void OnIntersectionEnter(Collider i_Collider, PlayerController i_PlayerController)
    {
        // With the player's collider disabled, CheckCollisions returns early while the player
        // sinks.
        i_Collider.enabled = false;
        Transform gameObjectToDestroy = i_Collider.transform;
        gameObjectToDestroy.DOMoveY(gameObjectToDestroy.position.y - 1, 0.5f).OnComplete(() =>
        {
            OnLevelComplete(gameObjectToDestroy);
        });
    }
    #endregion

    #region Private Methods
    private void OnLevelComplete(Transform i_GameObjectToDestroy)
    {
        i_GameObjectToDestroy.gameObject.SetActive(false);
        GameManager.Instance.GameWon();
    }
    #endregion
}
