/*
 * Scrolls a vertical ScrollRect so the panel for a given level comes into view. Opening the menu
 * tweens to the player's last unlocked level, taking longer for higher levels, and closing the
 * menu jumps straight back to the top.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ScrollSnapTo : MonoBehaviour, IMenuGameObject
{
    public ScrollRect scrollRect;
    public float TweenDurationCompnesation;
    public Ease TweenEase = Ease.OutCubic;
    public float TweenDuration = 1f;
    public int LevelNumber = 1;
    public float PanelStep = 0.111f;

    public void OnMenuItemEnable()
    {
        int levelNumber = GameManager.Instance.GetUserLastUnlockedLevelNumber();
        // The int is divided by a float, so the result keeps its fraction: level 10 with a
        // compensation of 20 adds 0.5 seconds to TweenDuration.
        this.SnapTo(levelNumber, this.TweenDuration + levelNumber / TweenDurationCompnesation);
    }

    public void OnMenuItemDisable()
    {
        this.SnapTo(1, 0f);
    }

    /// <summary>
    /// Snap to a certain panel
    /// </summary>
    /// <param name="i_LevelNumber">Level number.</param>
    /// <param name="i_Duration">Tween duration.</param>
    public void SnapTo(int i_LevelNumber, float i_Duration)
    {
        // 1 is the top of the list, and each level lowers the target by PanelStep. Above level 1,
        // one step is added back, so level 5 with 0.111 gives 1 - 0.444 + 0.111 = 0.667, one panel
        // above the level.
        float tweenTarget = 1 - (i_LevelNumber - 1) * this.PanelStep;
        if (i_LevelNumber > 1)
        {
            tweenTarget += this.PanelStep;
        }

        // A zero duration ignores the target and resets to the top at once, after stopping any
        // scroll tween still running.
        if (i_Duration == 0f)
        {
            DOTween.Kill("ScrollRectTween");
            this.scrollRect.verticalNormalizedPosition = 1f;
        }
        else
        {
            // The id lets a later zero-duration call find and kill this tween.
            DOTween.To(() => scrollRect.verticalNormalizedPosition, x => scrollRect.verticalNormalizedPosition = x, tweenTarget, i_Duration).SetEase(this.TweenEase).SetId("ScrollRectTween");
        }
    }
}
