/*
 * Fills optional UI text fields with the current level's name, attempts, completion percentages
 * and total points, all read from GameManager at the moment of refresh. It refreshes whenever the
 * sibling MenuGameObject reports its menu opening and whenever ScoreManager raises a coins update,
 * so the labels show fresh values without polling.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUILabelsUpdater : MonoBehaviour 
{
    public Text LevelLabel;
    public Text CurrentScoreLabel;
    public Text PointsLabel;
    public Text HighScoreLabel;
    public Text TotalAttemptsLabel;

	void Start () 
    {
        // Needs a MenuGameObject on the same GameObject; without one this leaves a null and the
        // subscription on the next line throws.
        MenuGameObject menuGameObject = GetComponent<MenuGameObject>();
        menuGameObject.OnMenuOpenEvent += OnMenuOpenEvent;
        ScoreManager.Instance.OnCoinsUpdate += OnScoreUpdateGeneralEvent;
	}

    void OnMenuOpenEvent(MenuGameObject i_MenuItem)
    {
        UpdateLabels();
    }

    private void OnScoreUpdateGeneralEvent(GeneralData obj)
    {
        UpdateLabels();
    }

    public void UpdateLabels()
    {
        if (LevelLabel != null)
        {
            LevelLabel.text = GameManager.Instance.CurrentLevelName;
        }

        if (TotalAttemptsLabel != null)
        {
            TotalAttemptsLabel.text = GameManager.Instance.CurrentLevelData.TotalAttempts.ToString();
        }

        if (CurrentScoreLabel != null)
        {
            CurrentScoreLabel.text = GameManager.Instance.CurrentLevelData.CurrentLevelCompletePrecentage.ToString();
        }

        if (HighScoreLabel != null)
        {
            HighScoreLabel.text = GameManager.Instance.CurrentLevelData.MaxLevelCompletePrecentage.ToString();
        }

        if (PointsLabel != null)
        {
            PointsLabel.text = GameManager.Instance.GeneralGameData.TotalPoints.ToString();
        }
    }
}
