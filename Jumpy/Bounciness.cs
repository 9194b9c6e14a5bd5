/*
 * Bobs the object between world heights To and From in a self-restarting DOTween sequence, killed
 * by its shared id when GameManager starts loading a level.
 */
using DG.Tweening;

using UnityEngine;

public class Bounciness : MonoBehaviour
{
    private const string k_TweenID = "Bounciness";

    public Ease Ease = Ease.Linear;
    public float Duartion = 1;
    public float From = 6.5f;
    public float To = 1.75f;

    void Start()
    {
        GameManager.Instance.OnLevelLoadBegin += OnLevelLoadBegin;
        tween();
    }

    void OnLevelLoadBegin()
    {
        DOTween.Kill(k_TweenID);
    }

    void tween()
    {
        Sequence seq = DOTween.Sequence();
        // SetUpdate(true) keeps it running while Time.timeScale is zero; OnComplete builds a fresh
        // sequence to loop.
        seq.Append(transform.DOMoveY(To, Duartion)).Append(transform.DOMoveY(From, Duartion)).SetUpdate(true).SetEase(Ease).SetId(k_TweenID).OnComplete(tween);
    }
}
