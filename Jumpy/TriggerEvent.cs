/*
 * On entering a trigger, invokes the collider event with the other collider, then the
 * parameterless event; both must be assigned.
 */
using UnityEngine;
using UnityEngine.Events;

public class TriggerEvent : MonoBehaviour
{
    public TriggerColliderEvent TargetColliderFunction;
    public UnityEvent TargetFunction;
    private void OnTriggerEnter(Collider i_CollisionWith)
    {

        TargetColliderFunction.Invoke(i_CollisionWith);
        TargetFunction.Invoke();
    }
}
