/*
 * Scrolls an orthographic camera up and down to follow the object tagged Player. Each frame it
 * picks a move from where the player sits in the viewport and from whether PlayerController
 * reports falling, climbing up or climbing down. LateUpdate handles the normal view and hands off
 * to LateUpdate180 when the camera's z rotation rounds to 180. Rotate180 tweens the camera upside
 * down and back with DOTween, and following pauses while that tween runs. The final y is kept
 * between the camera's starting height and a ceiling taken from the level's last brick.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public int LerpSpeed = 20;
    private float m_CameraOffsetYvalue;
    private Camera m_Camera;
    private float m_CameraBannerYAdjustment = 1.2f;
    private LevelLayout m_LevelLayout;
    /// <summary>
    /// Highest y the camera may reach. It stays 0 when Start finds no LevelLayout.
    /// </summary>
    private float m_MaxCameraPositionY;
    /// <summary>
    /// Peak upward offset seen while climbing up. It is reset to 0 on falling or climbing down, and
    /// it eases back down when the player drops below that peak.
    /// </summary>
    private float m_MaxYOffset;
    private float m_MaxYTarget;
    /// <summary>
    /// Lower clamp bound for the camera y, taken from the camera's position at Start.
    /// </summary>
    private float m_MinOrginalCameraPositionY;
    
    private float m_MinYOffset;
    
    private float m_MinYTarget = 1f;
    private int m_OrgLerpSpeed;
    private float m_OrginalCameraPositionY;
    private PlayerController m_PlayerController;
    private Transform m_TargetToFollow;
    public float StartScrollingPositionY = 0.4f;
    public bool ShouldClampMaxCameraPosition = true;

    void Start()
    {
        m_OrgLerpSpeed = LerpSpeed;
        m_LevelLayout = ExtensionMethods.GetComponenetByTagSafe<LevelLayout>(this, "LevelLayout");
        m_TargetToFollow = GameObject.FindGameObjectWithTag("Player").transform;
        m_PlayerController = m_TargetToFollow.GetComponent<PlayerController>();
        m_Camera = GetComponent<Camera>();
        m_CameraOffsetYvalue = StartScrollingPositionY;
        m_OrginalCameraPositionY = m_Camera.transform.position.y;
        // The ceiling computed next adds 9 units plus one fourteenth of the last brick's height,
        // so a last brick at y = 140 gives 140 + 9 + 10 = 159.
        m_MinOrginalCameraPositionY = m_Camera.transform.position.y;

        //--Set Position
        if (m_LevelLayout != null)
            m_MaxCameraPositionY = m_LevelLayout.LastBrick.transform.position.y + 9f + (m_LevelLayout.LastBrick.transform.position.y / 14f);
        m_Camera.transform.SetY(m_MinOrginalCameraPositionY);
    }

    public void Rotate180()
    {
        var eulerAngles = m_Camera.transform.eulerAngles;
        // Flips between 180 and -360 so each call turns the other way; rounding reads a flip that
        // ends just short of 180 as 180.
        var reverseAngle = Mathf.RoundToInt(eulerAngles.z) == 180 ? -360 : 180;
        // The OnStart and OnComplete callbacks raise and clear m_IsRotating around the half-second
        // tween, and LateUpdate does no following while the flag is raised.
        m_Camera.transform.DORotate(new Vector3(eulerAngles.x, eulerAngles.y, reverseAngle), .5f).OnStart(() =>
        {
            m_IsRotating = true;
        }).OnComplete(() =>
        {
            m_IsRotating = false;
        });
    }

    private bool m_IsRotating;

    private bool m_IsAdjusted;

    void LateUpdate()
    {
        if (m_IsRotating)
            return;

        if (m_PlayerController == null)
            return;

        //--first, reset to the orginal lerp speed
        LerpSpeed = m_OrgLerpSpeed;

        var eulerAngles = transform.eulerAngles;
        // Rounding z to an integer lets an angle a fraction away from 180 still count as upside
        // down.
        var zVal = Mathf.RoundToInt(eulerAngles.z);

        if (zVal == 180)
        {
            LateUpdate180();
            return;
        }

        float offset = 0f;
        // Player height in viewport space, where 0 is the bottom edge and 1 the top. The offsets
        // below are differences of these values added straight to world y.
        float yTarget = m_Camera.WorldToViewportPoint(m_TargetToFollow.transform.position).y;
        if (m_PlayerController.IsFalling)
        {
            // While falling, the camera only moves down, and only once the player is below 0.9 of
            // the screen; a yTarget of 0.5 gives an offset of -0.4.
            offset = Mathf.Clamp(yTarget - 0.9f, -1, 0);
            m_MaxYTarget = yTarget;
            m_MaxYOffset = 0;

        }
        else if (m_PlayerController.ClimbDirection == Enums.ClimbDirectionEnum.Up)
        {
            if (m_MaxYTarget < yTarget)
                m_MaxYTarget = yTarget;

            // With the default StartScrollingPositionY of 0.4, a player at 0.7 gives 0.3. The
            // camera moves up only while this value is positive, and then by the peak seen so far.
            var yOffsetUp = Mathf.Clamp(yTarget - StartScrollingPositionY, -1, 1);

            if (yOffsetUp > m_MaxYOffset)
                m_MaxYOffset = yOffsetUp;

            if (yOffsetUp > 0)
                offset = m_MaxYOffset;

            if (m_MaxYOffset > 0)
            {
                // When the player sits at least 0.1 below the peak, the peak eases toward the
                // current offset by 10 * deltaTime of the gap. A peak of 0.5, a current offset of
                // 0.2 and a 0.016 s frame give 0.5 - 0.3 * 0.16 = 0.452.
                var dif = m_MaxYOffset - Mathf.Abs(yOffsetUp);
                if (dif >= 0.1f)
                {
                    m_MaxYOffset = QuickLerp3(m_MaxYOffset, m_MaxYOffset - dif, 10 * Time.deltaTime);
                    offset = m_MaxYOffset;
                }
            }
        }
        else if (m_PlayerController.ClimbDirection == Enums.ClimbDirectionEnum.Down)
        {
            // Climbing down moves the camera down once the player is below 0.6 of the screen, with
            // the default start value.
            offset = Mathf.Clamp(yTarget - (StartScrollingPositionY + 0.2f), -1, 0);
            m_MaxYTarget = yTarget;
            m_MaxYOffset = 0;
        }

        // diff equals the absolute offset, so the step grows with the square of the offset. An
        // offset of 0.3, LerpSpeed 20 and a 0.016 s frame give t = 0.096 and a move of about
        // 0.029.
        var diff = Mathf.Abs(this.transform.position.y + offset - this.transform.position.y);
        var y = QuickLerp3(this.transform.position.y, this.transform.position.y + offset, LerpSpeed * diff * Time.deltaTime);

        if (ShouldClampMaxCameraPosition)
            y = Mathf.Clamp(y, m_MinOrginalCameraPositionY, m_MaxCameraPositionY);

        transform.SetY(y);
    }

    /// <summary>
    /// Coroutine that eases the position from startpos to endpos over the given seconds. SmoothStep
    /// clamps t, so the last frame, where t passes 1, lands exactly on endpos.
    /// </summary>
    IEnumerator SmoothMove(Vector3 startpos, Vector3 endpos, float seconds)
    {
        float t = 0f;

        while (t <= 1.0)
        {
            t += Time.deltaTime / seconds; // sweeps from 0 to 1 in time seconds
            transform.position = Vector3.Lerp(startpos, endpos, Mathf.SmoothStep(0f, 1f, t)); // set position proportional to t
            yield return null;
        }
    }

    /// <summary>
    /// Upside-down version of LateUpdate's follow logic, with the viewport comparisons mirrored
    /// because screen-up now points down in the world. Its lerp step is LerpSpeed * deltaTime,
    /// without the offset factor.
    /// </summary>
    private void LateUpdate180()
    {
        float offset = 0f;
        float yTarget = m_Camera.WorldToViewportPoint(m_TargetToFollow.transform.position).y;

        if (m_PlayerController.IsFalling)
        {
            // The offset is nonzero only when yTarget is above 0.1; a yTarget of 0.4 gives -0.3.
            offset = Mathf.Clamp(0.1f - yTarget, -1, 0);
            m_MinYTarget = yTarget;
            m_MinYOffset = 0;
            // This boost lasts one frame only, because LateUpdate restores the original speed
            // before calling here.
            LerpSpeed += 20;
        }
        else if (m_PlayerController.ClimbDirection == Enums.ClimbDirectionEnum.Up)
        {
            if (m_MinYTarget > yTarget)
                m_MinYTarget = yTarget;

            var yOffsetUp = Mathf.Clamp(StartScrollingPositionY - yTarget, 0, 1);

            if (m_MinYOffset < yOffsetUp)
                m_MinYOffset = yOffsetUp;

            offset = yOffsetUp;
        }
        else if (m_PlayerController.ClimbDirection == Enums.ClimbDirectionEnum.Down)
        {
            offset = Mathf.Clamp(StartScrollingPositionY + 0.1f - yTarget, -1, 0);
            m_MinYTarget = yTarget;
            m_MinYOffset = 0;
        }

        var y = QuickLerp3(this.transform.position.y, this.transform.position.y + offset, LerpSpeed * Time.deltaTime);

        if (ShouldClampMaxCameraPosition)
            y = Mathf.Clamp(y, m_MinOrginalCameraPositionY, m_MaxCameraPositionY);

        transform.SetY(y);
    }

    /// <summary>
    /// Unclamped linear interpolation: a t above 1 moves past two, and a negative t moves away from
    /// it.
    /// </summary>
    public static float QuickLerp3(float one, float two, float t)
    {
        return one + (two - one) * t;
    }

    /// <summary>
    /// Disabling the component stops LateUpdate, which freezes the camera until Enable is called.
    /// </summary>
    public void Stop()
    {
        enabled = false;
    }

    public void Enable()
    {
        enabled = true;
    }
}
