/*
 * Declares a component with no fields, methods or Unity callbacks.
 */
using UnityEngine;

public class DestroyParticleAndShowParent : MonoBehaviour
{
    
    
}
