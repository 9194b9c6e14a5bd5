/*
 * Spins this object about its local Z axis between the jump-start and jump-stop events. When the
 * jump stops, it snaps the rotation to 180 degrees and logs how long the jump lasted.
 */
using UnityEngine;

public class RotateOverTime : MonoBehaviour
{
    private float m_JumpStartTime;
    private float m_JumpEndTime;
    private bool m_IsRotateEnabled;
    private void Start()
    {
        // Never unsubscribes: the level's JumpyEvents clears these static events when the scene
        // unloads.
        JumpyEvents.OnJumpStarted += OnJumpStarted;
        JumpyEvents.OnJumpStopped += OnJumpStopped;
    }

    private void OnJumpStarted()
    {
        m_IsRotateEnabled = true;
        m_JumpStartTime = Time.time;
    }

    private void OnJumpStopped()
    {
        m_IsRotateEnabled = false;
        transform.rotation = Quaternion.Euler(0, 0, 180);
        m_JumpEndTime = Time.time;
        Debug.LogWarning(m_JumpEndTime - m_JumpStartTime);

    }

    void Update()
    {
        if (m_IsRotateEnabled)
        {
            // 180 / 0.391 gives about 460 degrees per second, so the object makes a half turn in
            // 0.391 seconds.
            float duration = 0.391f;

            float degreesPerSecond = 180 / duration;
            transform.Rotate(new Vector3(0, 0, degreesPerSecond * Time.deltaTime));
        }
    }
}
