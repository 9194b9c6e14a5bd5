/*
 * Shows the score panel that suits the current scene during a level and hides both panels
 * otherwise. Awake hides the panels and subscribes to the game and score singletons. Every handler
 * checks at call time whether the active scene's build index equals the high-score level, so the
 * choice follows scene changes without cached state. Score updates go to whichever panel matches
 * the scene. Coin updates reach only the high-score panel, and the end of a level hides both
 * panels.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EnableOnLevelLoad : MonoBehaviour
{

    public ScoreLabelAndFilllUpdater ScoreContainerLevels;
    public ScoreLabelAndFilllUpdaterHighScore ScoreContainerHighScore;

    void Awake()
    {
        // Both panels start hidden, so nothing shows until a level start event selects one.
        ScoreContainerLevels.gameObject.SetActive(false);
        ScoreContainerHighScore.gameObject.SetActive(false);

        GameManager.Instance.OnLevelGameStartEvent += OnLevelGameStartEvent;
        GameManager.Instance.OnLevelGameEndEvent += OnLevelGameEndEvent;
        ScoreManager.Instance.OnScoreUpdateEvent += OnScoreUpdateEvent;
        ScoreManager.Instance.OnCoinsUpdate += OnCoinsUpdate;
    }

    private void OnScoreUpdateEvent(LevelData i_LevelData)
    {
        // The scene is tested on each event rather than once in Awake, because this object may
        // outlive a scene change.
        if (SceneManager.GetActiveScene().buildIndex == Constants.HighScoreLevelID)
        {
            ScoreContainerHighScore.OnScoreUpdateEvent(i_LevelData);
        }
        else
        {
            ScoreContainerLevels.OnScoreUpdateEvent(i_LevelData);
        }
    }

    private void OnCoinsUpdate(GeneralData i_GeneralData)
    {
        // Coin totals are shown only on the high-score panel; in any other scene the update is
        // dropped.
        if (SceneManager.GetActiveScene().buildIndex == Constants.HighScoreLevelID)
        {
            ScoreContainerHighScore.OnScoreUpdateGeneralEvent(i_GeneralData);
        }
    }

    private void OnLevelGameStartEvent(LevelData i_LevelData)
    {
        if (SceneManager.GetActiveScene().buildIndex == Constants.HighScoreLevelID)
        {
            // The chosen panel is activated before its start handler runs, and the other panel is
            // then hidden, so exactly one panel is visible during a level.
            ScoreContainerHighScore.gameObject.SetActive(true);
            ScoreContainerHighScore.OnLevelGameStartEvent(i_LevelData);
            ScoreContainerLevels.gameObject.SetActive(false);
        }
        else
        {
            ScoreContainerLevels.gameObject.SetActive(true);
            ScoreContainerLevels.OnLevelGameStartEvent(i_LevelData);
            ScoreContainerHighScore.gameObject.SetActive(false);
        }
    }

    private void OnLevelGameEndEvent(LevelData i_LevelData)
    {
        ScoreContainerLevels.gameObject.SetActive(false);
        ScoreContainerHighScore.gameObject.SetActive(false);
    }
}
