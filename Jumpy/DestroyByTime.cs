/*
 * Destroys its game object after twice the assigned particle system's duration.
 */
using UnityEngine;

public class DestroyByTime : MonoBehaviour
{
    public ParticleSystem Particle;
    
    private void Start()
    {
        Destroy(gameObject, Particle.duration * 2);
    }
}
