/*
 * Tracks the running level's completion score, attempts and the player's coin total as a plain
 * singleton outside the scene. Init must run first: it hooks GameManager's level start, end and
 * continue events and takes the shared GeneralData. Level start picks the scoring handler by
 * whether the level is the high-score level, level end removes them, counts an attempt, keeps the
 * score for a later continue and promotes a new maximum. LevelData and GeneralData objects are
 * changed in place, so every holder of them sees the new values.
 */
using System;

public class ScoreManager {
	public BrickObject FirstBrick;
	public BrickObject LastBrick;

	public int SessionTotalAttempts = 0;
	public bool IsNewHighScore = false;

    /// <summary>
    /// The LevelData of the running level, assigned at level start; the score properties need a
    /// level to have started.
    /// </summary>
    private LevelData m_ScoreLevelData;
    private GeneralData m_GeneralData;
    /// <summary>
    /// Score at the last level end, restored by a continue on the high-score level.
    /// </summary>
    private int m_PreviousScore;

    private ScoreManager() { }

    private static ScoreManager m_Instance = null;

	public event Action<int> OnNewHighScoreEvent;
	public event Action<LevelData> OnScoreUpdateEvent;
	public event Action<GeneralData> OnCoinsUpdate;
	public event Action<int> OnStarsUpdateEvent;

    public int CurrentLevelScore {
        get { return m_ScoreLevelData.CurrentLevelCompletePrecentage; }
    }

    public int PlayerHighestScore{
        get { return m_ScoreLevelData.MaxLevelCompletePrecentage; }
    }

	public int CurrentPlayerCoins {
		get { return m_GeneralData.TotalPoints; }
	}

	public static ScoreManager Instance {
		get {
			m_Instance = (m_Instance == null) ? new ScoreManager() : m_Instance;
			return m_Instance;
		}
	}

    public void Init() {        
		GameManager.Instance.OnLevelGameStartEvent += OnLevelGameStartEvent;
		GameManager.Instance.OnLevelGameEndEvent += OnLevelGameEndEvent;
        GameManager.Instance.OnLevelGameContinueEvent += OnLevelGameContinueEvent;
		JumpyEvents.OnRewardedVideoCompleted += OnRewardedVideoCompleted;

        m_GeneralData = DataManager.Instance.GameData.GeneralData;
    }

    private void OnRewardedVideoCompleted(int i_RewardValue) {
        UpdateCoinHighScoreLevel(i_RewardValue);
    }

    private void OnLevelGameContinueEvent(LevelData i_LevelData) {
        // Only the high-score level restores its score, because there each update adds to the
        // total; other levels set the score afresh from position.
        if (i_LevelData.ID == Constants.HighScoreLevelID) {
            m_ScoreLevelData.CurrentLevelCompletePrecentage = m_PreviousScore;
            OnScoreUpdateEvent.InvokeSafe(m_ScoreLevelData);
        }
    }

    private void OnLevelGameStartEvent(LevelData i_LevelData) {
        // Removing before adding keeps exactly one subscription even though Init already
        // subscribed and levels start repeatedly.
        JumpyEvents.OnRewardedVideoCompleted -= OnRewardedVideoCompleted;
        JumpyEvents.OnRewardedVideoCompleted += OnRewardedVideoCompleted;

        // On the high-score level, coin pickups add coins and score updates accumulate; other
        // levels set the score to the reported percentage.
        if (i_LevelData.ID == Constants.HighScoreLevelID) {
            JumpyEvents.UpdateScorePrecentage += UpdateScoreHighScoreLevel;
            JumpyEvents.OnCoinPickUp += UpdateCoinHighScoreLevel;
        } else {
            JumpyEvents.UpdateScorePrecentage += UpdateScore;
        }

		LevelLayout levelLayout = UnityEngine.Object.FindObjectOfType<LevelLayout>();
		if (levelLayout != null) {
			FirstBrick = levelLayout.FirstBrick;
			LastBrick = levelLayout.LastBrick;
		}

        m_ScoreLevelData = i_LevelData;
        m_ScoreLevelData.CurrentLevelCompletePrecentage = 0;

        OnScoreUpdateEvent.InvokeSafe(m_ScoreLevelData);		
    }

	private void OnLevelGameEndEvent(LevelData i_LevelData) {

        // Both handlers are removed whichever was added; removing a handler that was never
        // subscribed does nothing in C#.
        JumpyEvents.UpdateScorePrecentage -= UpdateScoreHighScoreLevel;
        JumpyEvents.UpdateScorePrecentage -= UpdateScore;

        JumpyEvents.OnCoinPickUp -= UpdateCoinHighScoreLevel;

        m_PreviousScore = m_ScoreLevelData.CurrentLevelCompletePrecentage;
		IncreaseteTotalAttempts();
		// Strictly greater, so matching the old best is not a new high score.
		if (m_ScoreLevelData.CurrentLevelCompletePrecentage > m_ScoreLevelData.MaxLevelCompletePrecentage) {
			IsNewHighScore = true;
			OnNewHighScoreEvent.InvokeSafe(m_ScoreLevelData.CurrentLevelCompletePrecentage);
			m_ScoreLevelData.MaxLevelCompletePrecentage = m_ScoreLevelData.CurrentLevelCompletePrecentage;
		} else {
			IsNewHighScore = false;
        }
	}

	public void IncreaseteTotalAttempts() {
		m_ScoreLevelData.TotalAttempts++;
		SessionTotalAttempts++;
	}

    /// <summary>
    /// Negative values deduct, as RevivePlayer does; the total has no lower bound here.
    /// </summary>
    public void UpdateCoinHighScoreLevel(int i_CoinsToAdd) {
        m_GeneralData.TotalPoints += i_CoinsToAdd;

		OnCoinsUpdate.InvokeSafe(m_GeneralData);
    }

    /// <summary>
    /// On the high-score level every call adds one whatever the argument: three calls with 40 give
    /// a score of 3.
    /// </summary>
    public void UpdateScoreHighScoreLevel(int i_Precentage) {
        if (m_ScoreLevelData.ID == Constants.HighScoreLevelID) {
            m_ScoreLevelData.CurrentLevelCompletePrecentage += 1;
        } else {
            m_ScoreLevelData.CurrentLevelCompletePrecentage += i_Precentage;
        }
        
        OnScoreUpdateEvent.InvokeSafe(m_ScoreLevelData);
    }

    public void UpdateScore(int i_Precentage) {

		int previousStars = m_ScoreLevelData.StarsNumberCurrent;

		m_ScoreLevelData.CurrentLevelCompletePrecentage = i_Precentage;
		OnScoreUpdateEvent.InvokeSafe(m_ScoreLevelData);

		// The stars event fires only when the star count rose through this update.
		if (m_ScoreLevelData.StarsNumberCurrent > previousStars ) {
			OnStarsUpdateEvent.InvokeSafe(m_ScoreLevelData.StarsNumberCurrent);
		}
    }

    public int CalculateLevelCompletePrecentage(BrickObject i_LastTouchedBrick) {
		int previousBricksNumber = 0;
		int nextBricksNumber = 0;

		BrickObject tempBrick = i_LastTouchedBrick;
        

		if (tempBrick != null) {
			// A brick linked to itself marks the end of the chain; each walk stops there or after
			// 1000 steps.
			while (tempBrick != tempBrick.Prev && previousBricksNumber < 1000) {
				previousBricksNumber++;
				tempBrick = tempBrick.Prev;
			}

			tempBrick = i_LastTouchedBrick;
			while (tempBrick != tempBrick.Next && nextBricksNumber < 1000) {
				nextBricksNumber++;
				tempBrick = tempBrick.Next;
			}
		}

		if (previousBricksNumber + nextBricksNumber == 0) {
			return 0;
		}
		
        // Example: 3 bricks behind and 7 ahead give 3*100/10 = 30; integer division truncates. A
        // null or lone brick returns 0.
        return previousBricksNumber * 100 / (previousBricksNumber + nextBricksNumber);
    }
}
