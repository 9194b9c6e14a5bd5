/*
 * Drives one button on the level selection screen. Each time that menu opens, it reads the level's
 * data from GameManagerGUI and fills in the best score, attempts, lock visuals and stars, and sets
 * whether the button can be clicked. Unlocking starts a store purchase and refreshes the button
 * when the purchase event arrives. Clicking an unlocked button loads the level once.
 */
using Gamestrap;
using Soomla.Store;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Level : MonoBehaviour, IPointerClickHandler
{
    public Color BackgroundColorConfig;
    [SerializeField]
    public int LevelID;
    public Text LevelText;
    public Text BestScore;
    public string BestScoreText = "Best Score: {0}%";
    public Text TotalAttempts;
    public string TotalAttemptsText = "Total Attempts: {0}";
    public StarsChanger StarsChanger;
    private Transform m_LockedOn;
    private Transform m_LockedOff;
    private Transform m_UnLockButton;
    private Image m_LockedImageIcon;
    private Button m_LevelButton = null;

    private void Start()
    {
        // Subscribing to the menu event refreshes the button every time the menu opens, not only
        // once at start.
        GameManagerGUI.Instance.Screens.LevelSelection.OnMenuOpenEvent += LevelSelection_OnMenuOpenEvent;
        m_LevelButton = this.GetComponent<Button>();
        // These child lookups may find nothing, and each use of them below checks for null first.
        m_LockedOn = transform.Search("LevelLocked");
        m_LockedOff = transform.Search("LevelUnlocked");
        m_UnLockButton = transform.Search("UnlockButton");
    }

    private void LevelSelection_OnMenuOpenEvent(MenuGameObject i_MenuGameObject)
    {
        this.populateLevelData();
    }

    private void populateLevelData()
    {
        if (GameManagerGUI.Instance == null)
        {
            // Thrown before the level data is read, since every value shown below comes from it.
            throw new Exception("Level.cs - populateLevelData() - GameManagerGUI.Instance is null");
        }

        var levelData = GameManagerGUI.Instance.GetLevelData(this.LevelID);

        if (this.BestScore != null)
        {
            // Example: a value of 75 with the default format shows "Best Score: 75%".
            BestScore.text = string.Format(BestScoreText, levelData.MaxLevelCompletePrecentage);
        }

        if (this.TotalAttempts != null)
        {
            TotalAttempts.text = string.Format(TotalAttemptsText, levelData.TotalAttempts);
        }

        if (this.m_LockedOn != null)
        {
            this.m_LockedOn.gameObject.SetActive(levelData.IsLocked);
            // The unlock button is only toggled when the locked child was found.
            if (this.m_UnLockButton != null)
            {
                this.m_UnLockButton.gameObject.SetActive(levelData.IsLocked);
            }
        }

        if (this.m_LockedOff != null)
        {
            this.m_LockedOff.gameObject.SetActive(!levelData.IsLocked);
        }

        if (this.StarsChanger != null)
        {
            this.StarsChanger.ShowStars(levelData.StarsNumberHigh);
            var starsTween = this.StarsChanger.GetComponent<StarsTween>();
            if (starsTween != null)
            {
                starsTween.Tween();
            }
        }

        // Locked levels cannot be clicked, and this also turns back on a button that
        // OnLoadLevelButtonClick turned off, the next time the menu opens.
        this.m_LevelButton.interactable = !levelData.IsLocked;
    }

    public void UnlockLevel()
    {
        // OnItemPurchased unsubscribes itself after refreshing the display.
        StoreEvents.OnItemPurchased += OnItemPurchased;
        GameManagerGUI.Instance.BuyLevelUnlock(this.LevelID);
        // With debug logging on, the display refreshes at once instead of waiting for the purchase
        // event.
        if (GameConfiguration.Instance.IsDebugLogEnabled)
        {
            this.populateLevelData();
        }
    }

    public void OnItemPurchased(PurchasableVirtualItem pvi, string payload)
    {
        GameManager.Instance.Log("Level.cs - OnItemPurchased() @ pvi.ID: " + pvi.ID + " payload: " + payload);
        // DataManager is updated first, so populateLevelData reads the updated result.
        DataManager.Instance.UpdateLevelLocks();
        this.populateLevelData();
        StoreEvents.OnItemPurchased -= OnItemPurchased;
    }

    public void OnLoadLevelButtonClick()
    {
        if (this.m_LevelButton.interactable)
        {
            // Turning interactable off before loading makes repeated clicks skip this block, so
            // one load starts per click sequence.
            this.m_LevelButton.interactable = false;
            GameManagerGUI.Instance.LoadLevel(this.LevelID);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // A click anywhere on this object goes through the same guarded load path.
        this.OnLoadLevelButtonClick();
    }
}
