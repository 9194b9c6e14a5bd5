/*
 * Places a collectible's labels at start and pops them up when the collectible is hit. Start can
 * move each label to the CollisionHandler's first target plus its offset, and shrinks labels that
 * are not shown on start to zero scale. ProcessCollision then either tweens each label up to
 * ScaleSize and back down, or activates its children.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Class responsible for handling a collectible label.
/// </summary>
[RequireComponent(typeof(Collectible))]
public class LabelsHandler : MonoBehaviour
{
    /// <summary>
    /// Inspector dev.
    /// </summary>
    public GameObjectExtended[] GameObjects;
    
    public bool ShowLabelOnStart;
    public bool ShowLabelOnTarget;
    public float ScaleSize = 1f;
    
    /// <summary>
    /// privare members.
    /// </summary>
    private Collectible m_Collectible;

    /// <summary>
    /// Phaeses.
    /// </summary>
    private void Start()
    {
        // Start runs after the required Collectible's Awake has filled ActivateOnCollision, which
        // initPosition reads.
        m_Collectible = this.GetComponent<Collectible>();

        for (int i = 0; i < GameObjects.Length; i++)
        {
            if (GameObjects[i] != null)
            {
                initPosition(GameObjects[i].GameObject, GameObjects[i].Offset);
            }
        }
    }

    private void initPosition(GameObject i_GameObject, Vector3 i_Offset)
    {
        if (i_GameObject != null)
        {
            if (ShowLabelOnTarget)
            {
                // A label stays where it was placed when there is neither an activate target nor a
                // hide target.
                if (m_Collectible.ActivateOnCollision.IsFirstTargetPosition)
                {
                    i_GameObject.transform.position = m_Collectible.ActivateOnCollision.FirstTargetPosition + i_Offset;
                }
            }

            if (!ShowLabelOnStart)
            {
                // Zero scale keeps the label invisible until a scale tween grows it.
                i_GameObject.transform.localScale = Vector3.zero;
            }
        }
    }

    /// <summary>
    /// This method is responsable of processing the collision,
    /// and act accourding to the provided targets (tag 'Active', 'Hide' on array).
    /// </summary>
    public void ProcessCollision()
    {
        for (int i = 0; i < GameObjects.Length; i++)
        {
            if (GameObjects[i] != null)
            {
                var isShowByScaleTween = GameObjects[i].IsShowByScaleTween;
                // Within this loop, this local shadows the component's own gameObject property.
                var gameObject = GameObjects[i].GameObject;

                if (gameObject != null)
                {
                    if (isShowByScaleTween)
                    {
                        // Grows the label to ScaleSize over 0.5 s, waits 1 s, then shrinks it over
                        // 0.5 s, about 2 s in all. SetUpdate(true) runs the sequence on unscaled
                        // time, so it still plays while Time.timeScale is 0.
                        DOTween.Sequence().SetRecyclable(true).SetUpdate(true)
                        .Append(gameObject.transform.DOScale(ScaleSize, 0.5f))
                        .Append(gameObject.transform.DOScale(0, 0.5f).SetDelay(1f));
                    }
                    else
                    {
                        gameObject.ActivateChildren(true);
                    }
                }
            }          
        }
    }
}
