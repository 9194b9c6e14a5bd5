/*
 * Moves the spikes down 0.6 units and back up, looping forever while the item is in the level, and
 * restores the start position when it is removed.
 */
using DG.Tweening;
using UnityEngine;

public class SpikesUpDownAnimation : MonoBehaviour
{
    Sequence m_Sequence;
    private float m_RandomDuration;
    private Transform m_Transform;
    private Vector3 m_OrginalPosition;
    private bool m_IsInitialize;

    private void Initialize()
    {
        // Runs only once, so the first recorded position stays the reset point and the duration
        // stays fixed across re-adds.
        if (m_IsInitialize == false)
        {
            m_RandomDuration = Random.Range(0.5f, 1.2f);
            m_Transform = transform;
            m_OrginalPosition = m_Transform.position;

            m_IsInitialize = true;
        }
    }

    void OnGameItemAddedBroadCast()
    {
        Initialize();
        m_Sequence = DOTween.Sequence()
           .SetRecyclable(true)
           .SetId("SpikesUpDownAnimation")
           .Append(m_Transform.DOMoveY(-0.6f, m_RandomDuration).SetRelative(true))
           .Append(m_Transform.DOMoveY(0.6f, m_RandomDuration).SetRelative(true))
           .SetLoops(-1);
    }

    void OnGameItemRemovedBroadCast()
    {
        m_Sequence.Kill(true);
        m_Transform.position = m_OrginalPosition;
    }

   
}
