/*
 * Writes the score and points into two labels, using each label's original text, captured in
 * Awake, as its format string. Game start fills both labels; each later event refreshes only its
 * own label.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreLabelAndFilllUpdaterHighScore : MonoBehaviour 
{
    public Text ScoreLabel;
    private string ScoreFormat;

    public Text PointsLabel;
    private string PointsFormat;

    void Awake () 
    {
        // The captured text must hold valid string.Format placeholders: {0} for the current and
        // {1} for the best percentage in the score label, and {0} for points in the points label.
        ScoreFormat = ScoreLabel.text;
        PointsFormat = PointsLabel.text;
    }

    public void OnLevelGameStartEvent(LevelData i_LevelData)
    {
        updateScore(i_LevelData.CurrentLevelCompletePrecentage, i_LevelData.MaxLevelCompletePrecentage);
        updatePoints(GameManager.Instance.GeneralGameData.TotalPoints);
    }

    public void OnScoreUpdateGeneralEvent(GeneralData i_GeneralData)
    {
        updatePoints(i_GeneralData.TotalPoints);
    }

    public void OnScoreUpdateEvent(LevelData i_LevelData)
    {
        updateScore(i_LevelData.CurrentLevelCompletePrecentage, i_LevelData.MaxLevelCompletePrecentage);
    }

    private void updatePoints(int i_Points)
    {
        PointsLabel.text = string.Format(PointsFormat, i_Points);
    }

    private void updateScore(int i_Precentage, int i_MaxScore)
    {
        ScoreLabel.text = string.Format(ScoreFormat, i_Precentage, i_MaxScore);
    }
}
