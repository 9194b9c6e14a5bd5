/*
 * Tests the player's collider against the colliders on the brick that PlayerController reports as
 * its target, using axis-aligned bounds overlap instead of physics callbacks. Visible collectibles
 * pass a hit to each IColliderable on them. Active obstacles and the EnemyBalls array send a hit
 * to the DestroyByEnemy component on this object and then disable the player's collider. Start
 * caches the components that CheckCollisions relies on.
 */
using UnityEngine;

public class CollisionManager : MonoBehaviour
{
    public Collider[] EnemyBalls;
    private PlayerController m_PlayerController;
    private DestroyByEnemy m_DestroyByEnemy;
    private Collider m_PlayerCollider;
    // Use this for initialization
    void Start ()
    {
        m_PlayerController = GetComponent<PlayerController>();
        m_DestroyByEnemy = GetComponent<DestroyByEnemy>();
        m_PlayerCollider = GetComponent<Collider>();
    }
	
	public void CheckCollisions ()
    {
        // Only the controller is fetched again if it is missing, since it is dereferenced just
        // below; the other cached components get no such retry.
        if (m_PlayerController == null)
        {
            m_PlayerController = GetComponent<PlayerController>();
        }
        // Once a hit has disabled the player collider, every later call returns here without
        // testing anything.
        if (!m_PlayerCollider.enabled)
        {
            return;
        }
        BrickObject currBrick = m_PlayerController.GetTargetBrick();
        if (currBrick != null)
        {
            for (int i = 0; i < currBrick.CollectiblesList.Count; i++)
            {
                var collectible = currBrick.CollectiblesList[i].GetComponent<Collectible>();
                if (collectible.IsVisible)
                {
                    var colliderables = collectible.GetComponents<IColliderable>();
                    var collectibleCollider = collectible.GetComponent<Collider>();
                    if (collectibleCollider != null)
                    {
                        if (colliderables != null)
                        {
                            if (collectibleCollider.enabled)
                            {
                                if (m_PlayerCollider.bounds.Intersects(collectibleCollider.bounds))
                                {
                                    // The collider is disabled before a handler runs, so the same
                                    // overlap is not handled again on a later call. A collectible
                                    // with no IColliderable components never enters this loop, so
                                    // its collider stays enabled.
                                    foreach (var colliderable in colliderables)
                                    {
                                        collectibleCollider.enabled = false; //this is an important step, as old methods would call some animation which would keep the bounds forever
                                        colliderable.OnIntersectionEnter(m_PlayerCollider, m_PlayerController);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            if (currBrick.ObstaclesList.Count > 0 )
            {
                for (int i = 0;i < currBrick.ObstaclesList.Count; i ++)
                {
                    GameObject currObstacle = currBrick.ObstaclesList[i];                        
                    if (currObstacle != null)
                    {
                        Collider currObstacleCollider = currObstacle.GetComponent<Collider>();
                        if (currObstacle.activeSelf)
                        {
                            if (currObstacleCollider != null)
                            {
                                if (currObstacleCollider.enabled)
                                {
                                    if (m_PlayerCollider.bounds.Intersects(currObstacleCollider.bounds))
                                    {
                                        // The loop does not break after a hit, so the remaining
                                        // obstacles are still checked in this same call.
                                        m_DestroyByEnemy.OnIntersectionEnter(m_PlayerCollider, m_PlayerController);
                                        m_PlayerCollider.enabled = false; //this is an important step, as old methods would call some animation which would keep the bounds forever
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Enemy balls are tested only inside the target-brick branch, so they are ignored
            // while there is no target brick; null slots are skipped.
            for (int i = 0; i < EnemyBalls.Length; i++)
            {
                if (EnemyBalls[i] != null)
                {
                    if (m_PlayerCollider.bounds.Intersects(EnemyBalls[i].bounds))
                    {
                        m_DestroyByEnemy.OnIntersectionEnter(m_PlayerCollider, m_PlayerController);
                        m_PlayerCollider.enabled = false; //this is an important step, as old methods would call some animation which would keep the bounds forever
                    }
                }
            }
        }
    }
}
