/*
 * Swings the transform back and forth while enabled by setting its local rotation to Axis, in
 * degrees, scaled by a sine of unscaled elapsed time.
 */
using UnityEngine;

public class RotatorTweenBackAndForth : MonoBehaviour, IMenuGameObject
{
    public float RotationSpeed = 100;
    public Vector3 Axis = Vector3.zero;

    private float m_Time = 100;
    private bool m_IsEnabled = false;
    void Update()
    {
        if (m_IsEnabled)
        {
            m_Time += Time.unscaledDeltaTime;
            // RotationSpeed divides the time, so larger values swing more slowly: at 100, one full
            // swing takes about 628 s.
            float rotationRate = Mathf.Sin(m_Time / RotationSpeed);
            transform.localRotation = Quaternion.Euler(rotationRate * Axis);
        }
    }

    public void OnMenuItemEnable()
    {
        m_IsEnabled = true;
    }

    public void OnMenuItemDisable()
    {
        m_IsEnabled = false;
    }
}
