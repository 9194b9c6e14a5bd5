using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The ball. It stands on a brick of the path and, while a level is played, jumps along Next by
/// itself; a tap makes a longer and higher jump. It raises the jump and landing events, checks
/// collisions every frame and falls through a faded brick.
/// </summary>
public class PlayerController : MonoBehaviour
{
    #region Public Fields
    /// <summary>
    /// Inspector developers: seconds one jump takes (SpeedPowerUp lowers them).
    /// </summary>
    public float JumpSpeedAuto = 0.4f;
    public float JumpSpeedManual = 0.4f;
    public float JumpSpeedAutoOrginal;
    public float JumpSpeedManualOrginal;

    /// <summary>
    /// Bricks one tap jump covers, and how high it goes.
    /// </summary>
    public int JumpLengthManual = 2;
    public float JumpHeightManual = 1.5f;
    public float JumpHeightManualOrginal;

    public Enums.ClimbDirectionEnum ClimbDirection = Enums.ClimbDirectionEnum.Up;
    public bool IsFalling;
    #endregion

    #region Private Fields
    private const float k_BallRadius = 0.5f;
    private const float k_AutoJumpHeight = 1f;
    private const float k_MinJumpDuration = 0.05f;
    private const float k_FallDistance = 5f;
    private const float k_FallDuration = 0.5f;

    private GameManager m_GameManager;
    private LevelLayout m_LevelLayout;
    private CollisionManager m_CollisionManager;
    private DestroyByEnemy m_DestroyByEnemy;
    private Collider m_Collider;
    private MeshRenderer m_MeshRenderer;

    private BrickObject m_CurrentBrick;
    private BrickObject m_TargetBrick;
    private Vector3 m_JumpStartPosition;
    private float m_JumpHeight;
    private float m_JumpDuration;
    private float m_JumpTime;

    private bool m_IsPlaying;
    private bool m_IsJumping;
    private bool m_IsTapPending;
    private bool m_IsAtLastBrick;
    private bool m_IsWaitingForTap;
    #endregion

    #region Unity Methods
    /// <summary>
    /// Subscribed here, because a level's start event comes from GameManager.OnLevelWasLoaded,
    /// before Start.
    /// </summary>
    void Awake()
    {
        m_GameManager = GameManager.Instance;
        if (m_GameManager != null)
        {
            m_GameManager.OnLevelGameStartEvent += onLevelGameStart;
            m_GameManager.OnLevelGameEndEvent += onLevelGameEnd;
        }
    }

    void Start()
    {
        JumpSpeedAutoOrginal = JumpSpeedAuto;
        JumpSpeedManualOrginal = JumpSpeedManual;
        JumpHeightManualOrginal = JumpHeightManual;

        m_LevelLayout = this.GetComponenetByTagSafe<LevelLayout>("LevelLayout");
        m_CollisionManager = GetComponent<CollisionManager>();
        m_DestroyByEnemy = GetComponent<DestroyByEnemy>();
        m_Collider = GetComponent<Collider>();
        m_MeshRenderer = GetComponent<MeshRenderer>();

        if (m_LevelLayout != null)
        {
            standOnBrick(m_LevelLayout.FirstBrick);
        }

        // The level's JumpyEvents clears these when the level is unloaded.
        JumpyEvents.OnRevivePlayer += onRevivePlayer;
        JumpyEvents.OnCharacterChanged += updateCharacterColor;

        updateCharacterColor();
    }

    void Update()
    {
        if (!m_IsPlaying || IsFalling)
        {
            return;
        }

        // A tap is kept even while time is stopped (the tutorial hint), and made once it runs.
        if (Input.GetButtonDown("Jump") || Input.GetMouseButtonDown(0))
        {
            m_IsTapPending = true;
        }

        if (Time.timeScale == 0)
        {
            return;
        }

        if (m_IsJumping)
        {
            moveAlongJump();
        }

        if (!m_IsJumping && m_IsPlaying && !IsFalling)
        {
            startJump();
        }

        if (m_IsPlaying && !IsFalling && m_CollisionManager != null)
        {
            m_CollisionManager.CheckCollisions();
        }
    }

    void OnDestroy()
    {
        if (m_GameManager != null)
        {
            m_GameManager.OnLevelGameStartEvent -= onLevelGameStart;
            m_GameManager.OnLevelGameEndEvent -= onLevelGameEnd;
        }
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// The brick the ball is jumping to, else the one it stands on.
    /// </summary>
    public BrickObject GetTargetBrick()
    {
        return m_IsJumping ? m_TargetBrick : m_CurrentBrick;
    }
    #endregion

    #region Private Methods
    private void onLevelGameStart(LevelData i_LevelData)
    {
        m_IsPlaying = true;
    }

    private void onLevelGameEnd(LevelData i_LevelData)
    {
        m_IsPlaying = false;
        m_IsTapPending = false;
    }

    private void standOnBrick(BrickObject i_BrickObject)
    {
        if (i_BrickObject == null)
        {
            return;
        }

        m_CurrentBrick = i_BrickObject;
        m_IsAtLastBrick = isLastBrick(i_BrickObject);
        transform.position = getBallPosition(i_BrickObject);
    }

    private Vector3 getBallPosition(BrickObject i_BrickObject)
    {
        return i_BrickObject.TopCenter + new Vector3(0, k_BallRadius, 0);
    }

    private bool isLastBrick(BrickObject i_BrickObject)
    {
        return i_BrickObject.Next == null || i_BrickObject.Next == i_BrickObject
            || (m_LevelLayout != null && i_BrickObject == m_LevelLayout.LastBrick);
    }

    /// <summary>
    /// The brick i_Length bricks along Next, stopping at the last brick.
    /// </summary>
    private BrickObject getBrickAhead(BrickObject i_BrickObject, int i_Length)
    {
        BrickObject brickObject = i_BrickObject;
        for (int i = 0; i < i_Length && !isLastBrick(brickObject); i++)
        {
            brickObject = brickObject.Next;
        }

        return brickObject;
    }

    /// <summary>
    /// A kept tap makes a manual jump; otherwise an auto jump of one brick, when enabled.
    /// </summary>
    private void startJump()
    {
        if (m_CurrentBrick == null || m_IsAtLastBrick)
        {
            return;
        }

        if (m_IsTapPending)
        {
            m_IsTapPending = false;
            m_IsWaitingForTap = false;
            beginJump(getBrickAhead(m_CurrentBrick, JumpLengthManual), JumpHeightManual, JumpSpeedManual);
        }
        else if (GameConfiguration.Instance.IsPlayerJumpEnabled && !m_IsWaitingForTap)
        {
            beginJump(getBrickAhead(m_CurrentBrick, 1), k_AutoJumpHeight, JumpSpeedAuto);
        }
    }

    private void beginJump(BrickObject i_TargetBrick, float i_Height, float i_Duration)
    {
        m_TargetBrick = i_TargetBrick;
        m_JumpStartPosition = transform.position;
        m_JumpHeight = i_Height;
        // Many speed ups can take the duration to zero or below.
        m_JumpDuration = Mathf.Max(i_Duration, k_MinJumpDuration);
        m_JumpTime = 0;
        m_IsJumping = true;

        JumpyEvents.OnJumpStarted.InvokeSafe();
    }

    /// <summary>
    /// A parabola from the take-off point to the target's top, m_JumpHeight high at its middle.
    /// </summary>
    private void moveAlongJump()
    {
        m_JumpTime += Time.deltaTime;
        float progress = Mathf.Clamp01(m_JumpTime / m_JumpDuration);

        Vector3 position = Vector3.Lerp(m_JumpStartPosition, getBallPosition(m_TargetBrick), progress);
        position.y += m_JumpHeight * 4f * progress * (1f - progress);
        transform.position = position;

        if (progress >= 1f)
        {
            land(m_TargetBrick);
        }
    }

    private void land(BrickObject i_BrickObject)
    {
        m_IsJumping = false;
        m_TargetBrick = null;
        transform.position = getBallPosition(i_BrickObject);

        // A faded brick gives way (never in god mode). The ball is revived on the last brick it
        // stood on, so a faded brick does not become the current one.
        FadingBrick fadingBrick = i_BrickObject.GetComponent<FadingBrick>();
        bool isFallingThrough = fadingBrick != null && fadingBrick.IsTransparent() && !GameConfiguration.Instance.IsGodMode;
        if (!isFallingThrough)
        {
            m_CurrentBrick = i_BrickObject;
        }

        JumpyEvents.OnJumpStopped.InvokeSafe();
        JumpyEvents.OnLandedOnBrick.InvokeSafe(i_BrickObject);

        JumpyEvents.UpdateScorePrecentage.InvokeSafe(ScoreManager.Instance.CalculateLevelCompletePrecentage(i_BrickObject));

        // Checked after the events, as the high score level's path grows while a landing is
        // handled.
        if (isFallingThrough)
        {
            fall();
        }
        else
        {
            m_IsAtLastBrick = isLastBrick(i_BrickObject);
        }
    }

    /// <summary>
    /// Drops the ball, then it dies as by an enemy.
    /// </summary>
    private void fall()
    {
        IsFalling = true;
        m_IsTapPending = false;

        transform.DOMoveY(transform.position.y - k_FallDistance, k_FallDuration).OnComplete(() =>
        {
            if (m_DestroyByEnemy != null)
            {
                m_DestroyByEnemy.OnIntersectionEnter(m_Collider, this);
            }

            if (m_Collider != null)
            {
                m_Collider.enabled = false;
            }
        });
    }

    /// <summary>
    /// Stands the ball again on the last brick it landed on and continues the game, with the camera
    /// (stopped at the game's end) following again. When an auto jump ended the game, the ball waits
    /// for a tap, as another auto jump would take it straight back to what ended it; when a tap jump
    /// did, the ball goes on by itself, as a tap would.
    /// </summary>
    private void onRevivePlayer()
    {
        transform.DOKill();

        m_IsJumping = false;
        m_TargetBrick = null;
        m_IsTapPending = false;
        IsFalling = false;
        m_IsWaitingForTap = m_JumpHeight == k_AutoJumpHeight;
        standOnBrick(m_CurrentBrick);

        gameObject.SetActive(true);
        if (m_Collider != null)
        {
            m_Collider.enabled = true;
        }

        GameManagerGUI.Instance.CloseMenuItemModal(GameManagerGUI.Instance.MenuItems.Revive);
        Camera.main.GetComponent<CameraController>().Enable();
        GameManager.Instance.ContinueGame();
    }

    /// <summary>
    /// Takes the color of the selected character.
    /// </summary>
    private void updateCharacterColor()
    {
        List<StoreItem> characters = StoreManager.Instance.Characters;
        int characterIndex = GameManager.Instance.GeneralGameData.CharacterSelectedIndex;
        if (characters != null && characterIndex >= 0 && characterIndex < characters.Count)
        {
            m_MeshRenderer.material.color = characters[characterIndex].Color;
        }
    }
    #endregion
}
