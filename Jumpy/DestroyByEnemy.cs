using DG.Tweening;
using UnityEngine;

/// <summary>
/// This class is responsible of destroying the 'this' gameItem,
/// when it collides with the player.
/// </summary>
public class DestroyByEnemy : MonoBehaviour
{
    /// <summary>
    /// Inspector devlopers
    /// </summary>
    public GameObject ExplosionParticle;

    /// <summary>
    /// On player collides with collider of 'this'.
    /// </summary>
    /// <param name="i_Collider">What the player is colliding with.</param>
    /// <param name="i_PlayerController">The player collides.</param>
    public void OnIntersectionEnter(Collider i_Collider, PlayerController i_PlayerController)
    {
        // Stop dotweening on object.
        transform.DOPause();
        // Stops tweens on the transform so it does not keep moving once it is deactivated.
        transform.DOKill();

        gameObject.SetActive(false);

        // Init explosion.
        Vector3 position = gameObject.transform.position;
        // The explosion spawns 0.3 units above the object and is removed after 3 seconds.
        position.y += 0.3f;
        GameObject boom = Instantiate(ExplosionParticle, position, Quaternion.identity);
        Destroy(boom, 3f);

        // Game over waits for the 0.5 second shake, which runs on unscaled time.
        SoundManager.Instance.PlayExplosionSound();

        // Init screeen shake.
        Camera.main.DOShakePosition(duration: 0.5f, strength: 0.6f, vibrato: 10, randomness: 90)
            .SetUpdate(true)
            .OnComplete(GameOver);
    }

    /// <summary>
    /// GameOver pop up, and score and other controllers updates.
    /// </summary>
    private void GameOver()
    {
        // The player's destruction is reported before the game over call.
        GameManager.Instance.OnPlayerDestroyed();
        GameManager.Instance.GameOver();
    }
}
