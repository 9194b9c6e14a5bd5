/*
 * Blinks this object by deactivating it after Duration seconds and reactivating it after another
 * Duration, ten times, ignoring the time scale; with Duration 1 this takes 20 seconds.
 */
using DG.Tweening;
using UnityEngine;

public class Flicker : MonoBehaviour
{

    public float Duration = 1.0f;
    // Use this for initialization
    void Start()
    {
        DOTween.Sequence()
            .SetLoops(10)
            .SetAutoKill(true)
            .SetUpdate(true)
            .AppendInterval(Duration).AppendCallback(() =>
            {
                transform.gameObject.SetActive(false);
            })
            .AppendInterval(Duration).AppendCallback(() =>
            {
                transform.gameObject.SetActive(true);
            });
    }
}
