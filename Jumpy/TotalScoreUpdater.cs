/*
 * Keeps a total-points label and a high-score label current, using each label's starting text as
 * its format. It subscribes to ScoreManager coin updates from Awake until OnDestroy, and refreshes
 * on Start, on each update and on each menu enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class TotalScoreUpdater : MonoBehaviour, IMenuGameObject
{
    public Text TotalCoins;
    public Text HighScore;

    private string m_TotalPointsFormat;
    private string m_HighScoreFormat;

    private void Awake()
    {
        ScoreManager.Instance.OnCoinsUpdate += OnCoinsUpdate;

        if (TotalCoins != null)
        {
            m_TotalPointsFormat = TotalCoins.text;
        }

        if (HighScore != null)
        {
            m_HighScoreFormat = HighScore.text;
        }
    }

    private void Start()
    {
        OnMenuItemEnable();
    }

    private void OnDestroy()
    {
        ScoreManager.Instance.OnCoinsUpdate -= OnCoinsUpdate;
    }

    private void OnCoinsUpdate(GeneralData i_GeneralData)
    {
        OnMenuItemEnable();
    }

    public void OnMenuItemDisable()
    {
        
    }

    public void OnMenuItemEnable()
    {
        if (TotalCoins != null)
        {
            TotalCoins.text = string.Format(m_TotalPointsFormat, GameManager.Instance.GeneralGameData.TotalPoints);
        }

        // The high-score label is written only when level data exists for
        // Constants.HighScoreLevelID; otherwise it keeps its format text.
        if (HighScore != null
            && GameManager.Instance.GetLevelData(Constants.HighScoreLevelID) != null)
        {
            HighScore.text = string.Format(m_HighScoreFormat, GameManager.Instance.GetLevelData(Constants.HighScoreLevelID).MaxLevelCompletePrecentage);
        }
    }
}
