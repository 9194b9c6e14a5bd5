/*
 * Shows the level's completion as a percent label, as a fill bar whose width is a share of the
 * background width, and as a high-score marker placed along the same bar. Game start resets the
 * current fill and label to zero and places the marker; score updates move only the label and the
 * fill.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreLabelAndFilllUpdater : MonoBehaviour 
{
    public Text ScoreLabel;
    public RectTransform FillBackground;
    public RectTransform FillCurrentScore;
    public RectTransform FillHighScore;

    private float m_FillBackgroundWidth;
    private float m_FillBackgroundX;

	void Awake () 
	{
        m_FillBackgroundWidth = FillBackground.sizeDelta.x;
        m_FillBackgroundX = FillBackground.anchoredPosition.x;
	}

    public void OnLevelGameStartEvent(LevelData i_LevelData)
    {
        updateFillCurrentScore(0);
        updateFillHighScore(i_LevelData.MaxLevelCompletePrecentage);
        updateScoreLabel(0);
    }

    public void OnScoreUpdateEvent(LevelData i_LevelData)
    {
        updateScoreLabel(i_LevelData.CurrentLevelCompletePrecentage);
        updateFillCurrentScore(i_LevelData.CurrentLevelCompletePrecentage);
    }

    private void updateScoreLabel(int i_Precentage)
    {
        ScoreLabel.text = i_Precentage + "%";
    }

    private void updateFillCurrentScore(int i_Precentage)
    {
        // Width scales linearly: with a 400-wide background, 37 percent gives 148.
        float newWidth = i_Precentage * (m_FillBackgroundWidth / 100);
        FillCurrentScore.sizeDelta = new Vector2(newWidth, FillCurrentScore.sizeDelta.y);
    }

    private void updateFillHighScore(int i_Precentage)
    {
        // The marker's x is kept between the background's x and its width, so 120 percent of 400
        // stops at 400.
        float newX = Mathf.Clamp(i_Precentage * (m_FillBackgroundWidth / 100), m_FillBackgroundX, m_FillBackgroundWidth);
        FillHighScore.anchoredPosition = new Vector2(newX, FillHighScore.anchoredPosition.y);
    }
}
