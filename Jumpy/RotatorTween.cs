/*
 * Spins the transform continuously on unscaled time while its menu item is enabled, turning about
 * one axis at a time.
 */
using UnityEngine;

public class RotatorTween : MonoBehaviour, IMenuGameObject
{
    public float RotationSpeed = 100;
    public Vector3 Axis = Vector3.zero;

    private bool m_IsRotationEnable = false;

    public void OnMenuItemEnable()
    {
        m_IsRotationEnable = true;
    }

    public void OnMenuItemDisable()
    {
        m_IsRotationEnable = false;
    }

    void Update ()
    {
        if (m_IsRotationEnable)
        {
            // Each Axis component is cast to int and only its sign sets the direction: 0.7
            // truncates to 0 and gives no turn, while -2 turns backwards at RotationSpeed degrees
            // per second.
            transform.Rotate(new Vector3((int)Axis.x, 0, 0), RotationSpeed * Time.unscaledDeltaTime);
            transform.Rotate(new Vector3(0, (int)Axis.y, 0), RotationSpeed * Time.unscaledDeltaTime);
            transform.Rotate(new Vector3(0, 0, (int)Axis.z), RotationSpeed * Time.unscaledDeltaTime);
        }

    }
}
