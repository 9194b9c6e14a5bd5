/*
 * Destroys its own game object when any trigger collider enters it.
 */
using UnityEngine;

public class DestoryByCollision : MonoBehaviour
{
    private void OnTriggerEnter(Collider i_CollisionWith)
    {
        Destroy(gameObject);
    }
}
