/// <summary>
/// At each game end, offers the player at most one thing, the first that applies: revive, unlock
/// the next level, rate us, invite friends, like the page. GameManager's thresholds decide.
/// </summary>
public class UserInteractions
{
    /// <summary>
    /// Private members.
    /// </summary>
    private bool m_IsGameLost;

    /// <summary>
    /// Made in GameManager's Awake; it hears how each game ends.
    /// </summary>
    public UserInteractions()
    {
        GameManager.Instance.OnLevelGameOverEvent += onLevelGameOver;
        GameManager.Instance.OnLevelGameWonEvent += onLevelGameWon;
    }

    /// <summary>
    /// Called at each game end, after the game over or game won event and the scores.
    /// </summary>
    /// <returns>True when something was offered.</returns>
    public bool ShouldInteractWithUser()
    {
        GameManager gameManager = GameManager.Instance;
        LevelData levelData = gameManager.CurrentLevelData;
        GeneralData generalData = gameManager.GeneralGameData;
        bool isGameLost = m_IsGameLost;
        m_IsGameLost = false;

        // A revive offer left unanswered (the level was retried) goes before a new game end shows.
        MenuGameObject revive = GameManagerGUI.Instance.MenuItems.Revive;
        if (revive.IsOpen)
        {
            GameManagerGUI.Instance.CloseMenuItemModal(revive);
        }

        if (isGameLost && levelData.CurrentLevelCompletePrecentage >= gameManager.RevivePlayerScoreValueThreshold)
        {
            GameManagerGUI.Instance.OpenMenuItem(GameManagerGUI.Instance.MenuItems.Revive, true);
            return true;
        }

        int nextLevelID = levelData.ID + 1;
        LevelData nextLevelData = levelData.ID < GameConfiguration.Instance.NumberOfLevels ? gameManager.GetLevelData(nextLevelID) : null;
        if (nextLevelData != null && nextLevelData.IsLocked && isThresholdReached(levelData.TotalAttempts, gameManager.OfferToUnlockNextLevelThreshold))
        {
            MessageBox.Show("Unlock Next Level", "Stuck here? Would you like to unlock level " + nextLevelID + "?", MessageBox.eMessageBoxType.YesNo, () =>
            {
                GameManagerGUI.Instance.BuyLevelUnlock(nextLevelID, true);
            }, null);
            return true;
        }

        if (!generalData.DidUserRateUs && isThresholdReached(gameManager.SessionTotalAttempts, gameManager.RateUsThreshold))
        {
            MessageBox.Show("Rate Us", "Enjoying Jumpy? Rate us and get more levels!", MessageBox.eMessageBoxType.YesNo, () =>
            {
                generalData.DidUserRateUs = true;
                GameManager.Instance.SaveLevelData();
                GameManagerGUI.Instance.OpenStorePage();
            }, null);
            return true;
        }

        if (isThresholdReached(gameManager.SessionTotalAttempts, gameManager.InviteUsThreshold))
        {
            MessageBox.Show("Invite Friends", "Would you like to invite your friends to play Jumpy?", MessageBox.eMessageBoxType.YesNo, () =>
            {
                GameManagerGUI.Instance.InviteFaceookFriends();
            }, null);
            return true;
        }

        if (!generalData.DidUserLikeUs && isThresholdReached(gameManager.SessionTotalAttempts, gameManager.LikeUsThreshold))
        {
            MessageBox.Show("Like Us", "Would you like to like our Facebook page?", MessageBox.eMessageBoxType.YesNo, () =>
            {
                generalData.DidUserLikeUs = true;
                GameManager.Instance.SaveLevelData();
                GameManagerGUI.Instance.LikeFacebookPage();
            }, null);
            return true;
        }

        return false;
    }

    /// <summary>
    /// A threshold is reached each time the count gets to a multiple of it (20, 40, ... for 20),
    /// so an offer comes back now and then rather than at every game end.
    /// </summary>
    private bool isThresholdReached(int i_Count, int i_Threshold)
    {
        return i_Threshold > 0 && i_Count > 0 && i_Count % i_Threshold == 0;
    }

    private void onLevelGameOver(LevelData i_LevelData)
    {
        m_IsGameLost = true;
    }

    private void onLevelGameWon(LevelData i_LevelData)
    {
        m_IsGameLost = false;
    }
}
