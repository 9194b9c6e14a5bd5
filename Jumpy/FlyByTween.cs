/*
 * Slides an object in from beyond a screen edge back to the local position it had when first
 * initialised, and can slide it out again. Tween places the object at the offset for
 * TweenDirection and eases the matching axis back to the stored spot. FlyOut eases X toward an
 * offset over three times the duration. Menu enable runs Tween when IsAutomatic is set, and menu
 * disable snaps the object home if a fly-in was started.
 */
using DG.Tweening;
using UnityEngine;

public class FlyByTween : MonoBehaviour, IMenuGameObject
{
    public bool IsAutomatic = true;
    public bool IsHidden = false;
    public Ease TweenEase = Ease.OutElastic;
    public float TweenDelay = 0f;
    public float TweenDuration = 0.5f;
    public eSide TweenDirection = eSide.Right;
    public float OverShoot = 0f;
    public float EasePeriod = 10f;
    private float m_OrginalX;
    private float m_OrginalY;
    private bool m_IsInitialized = false;
    private bool m_IsEnabled;
    /// <summary>
    /// The offsets are taken from the screen size when the component is created, at 1.1 times it: a
    /// 1920x1080 screen gives 1188 for top, 2112 for right and the negatives of these for bottom
    /// and left.
    /// </summary>
    private float m_TopOffset = Screen.height * 1.1f;
    private float m_RightOffset = Screen.width * 1.1f;
    private float m_BottomOffset = -Screen.height * 1.1f;
    private float m_LeftOffset = -Screen.width * 1.1f;

    public void Initialize()
    {
        // Only the first call stores the resting position, so a later call never records a spot
        // the object reached mid-flight.
        if (!this.m_IsInitialized)
        {
            this.m_IsInitialized = true;
            this.m_OrginalX = this.transform.localPosition.x;
            this.m_OrginalY = this.transform.localPosition.y;
        }
    }

    public void OnMenuItemEnable()
    {
        if (this.IsHidden)
        {
            // Tween reactivates the object, so hiding only lasts when IsAutomatic is false.
            this.gameObject.SetActive(false);
        }

        if (this.IsAutomatic)
        {
            this.Initialize();
            this.Tween();
        }
    }

    public void OnMenuItemDisable()
    {
        // m_IsEnabled is set only by Tween, so an object that never flew in keeps its position.
        if (this.m_IsEnabled)
        {
            this.transform.localPosition = new Vector3(this.m_OrginalX, this.m_OrginalY, this.transform.localPosition.z);
            this.m_IsEnabled = false;
        }
    }

    public void FlyIn()
    {
        this.Initialize();
        this.transform.DOKill();
        this.Tween();
    }

    public void FlyOut()
    {
        // Killing a running fly-in fires its OnKill, which puts that axis back on its resting
        // value before the fly-out starts.
        this.transform.DOKill();
        // A direction that matches no case keeps the left offset.
        float flyOffset = this.m_LeftOffset;
        switch (this.TweenDirection)
        {
            case eSide.Top:
                flyOffset = this.m_TopOffset;
                break;
            case eSide.Right:
                flyOffset = this.m_RightOffset;
                break;
            case eSide.Bottom:
                flyOffset = this.m_BottomOffset;
                break;
            case eSide.Left:
                flyOffset = this.m_LeftOffset;
                break;
            default:
                break;
        }

        // The fly-out runs three times as long as the fly-in.
        this.transform.DOLocalMoveX(flyOffset, this.TweenDuration * 3).SetEase(this.TweenEase, this.OverShoot, this.EasePeriod).SetDelay(this.TweenDelay);
    }

    public void Tween()
    {
        this.gameObject.SetActive(true);
        this.m_IsEnabled = true;
        this.setObjectLocationOutOfScreen();

        // Right and Left animate X, and Top and Bottom animate Y, while the other axis stays where
        // it is.
        if (TweenDirection == eSide.Right || this.TweenDirection == eSide.Left)
        {
            // OnKill also runs when the tween completes, so the axis ends exactly on the stored
            // value after an elastic ease or an early kill.
            this.transform.DOLocalMoveX(this.m_OrginalX, this.TweenDuration).SetEase(this.TweenEase, this.OverShoot, this.EasePeriod).SetDelay(this.TweenDelay).OnKill(() =>
            {
                this.transform.localPosition = new Vector3(this.m_OrginalX, this.transform.localPosition.y, this.transform.localPosition.z);
            });
        }

        if (this.TweenDirection == eSide.Top || this.TweenDirection == eSide.Bottom)
        {
            this.transform.DOLocalMoveY(this.m_OrginalY, this.TweenDuration).SetEase(this.TweenEase, this.OverShoot, this.EasePeriod).SetDelay(this.TweenDelay).OnKill(() =>
            {
                this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.m_OrginalY, this.transform.localPosition.z);
            });
        }
    }

    private void setObjectLocationOutOfScreen()
    {
        switch (this.TweenDirection)
        {
            case eSide.Top:
                this.transform.SetLocalY(this.m_TopOffset);
                break;
            case eSide.Right:
                this.transform.SetLocalX(this.m_RightOffset);
                break;
            case eSide.Bottom:
                this.transform.SetLocalY(this.m_BottomOffset);
                break;
            case eSide.Left:
                this.transform.SetLocalX(this.m_LeftOffset);
                break;
            default:
                break;
        }
    }
}
