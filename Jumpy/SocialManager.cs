/*
 * Activates Google Play Games as the Unity Social platform, signs the user in and reports each
 * level's best completion percentage to that level's leaderboard. After a successful sign-in it
 * uploads the stored best of every level from 1 to NumberOfLevels plus the high-score level, and
 * each later level end reports again. Levels without an entry in JumpyLeaderboard.LeaderBoardsDic
 * are skipped. The show methods start a new sign-in instead of showing the UI when the user is not
 * authenticated.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

public class SocialManager : MonoBehaviour {
	public SocialManager() { }

	void Start() {
        GameManager.Instance.LogColor("SocialManager - Started!", Color.green);

        // Activation must come before Authenticate so that Social calls go through Play Games.
        GooglePlayGames.PlayGamesPlatform.Activate();
		AuthenticateSocial();

        GameManager.Instance.OnLevelGameEndEvent += OnLevelGameEndEvent;
    }

	public void AuthenticateSocial() {

        UnityEngine.Social.localUser.Authenticate((bool success) => {					
			if (success) {
                GameManager.Instance.LogColor("SocialManager - Authentication Successful!", Color.green);

                // Reuses the level-end handler to upload every stored best; it checks
                // authentication itself.
                for (int levelIndex = 1; levelIndex <= GameConfiguration.Instance.NumberOfLevels; levelIndex++) {				
                    OnLevelGameEndEvent(GameManager.Instance.GetLevelData(levelIndex));
                }
                OnLevelGameEndEvent(GameManager.Instance.GetLevelData(Constants.HighScoreLevelID));
            } else {
                GameManager.Instance.LogColor("SocialManager - Authentication Failed!", Color.green);
            }
        });
	}

	private void OnLevelGameEndEvent(LevelData i_LevelData) {
        // Only positive best scores are reported, and only while signed in.
        if (i_LevelData != null && i_LevelData.MaxLevelCompletePrecentage > 0 && UnityEngine.Social.localUser.authenticated) {
            UpdateScore(i_LevelData.MaxLevelCompletePrecentage, i_LevelData.ID);
        }
	}

	private void UpdateScore(int i_Score, int i_LevelID) {

		string leaderboardID = GetLeaderboard(i_LevelID);

		if (leaderboardID != null) {
			ReportScore(i_Score, GetLeaderboard(i_LevelID));
		}
	}

	public void ReportScore(long i_Score, string i_LeaderboardID) {

		UnityEngine.Social.ReportScore(i_Score, i_LeaderboardID, (bool success) => {
			if (success) {
				GameManager.Instance.LogColor("Reported score successfully, Score: " + i_Score + " Leaderboard: " + i_LeaderboardID, Color.green);
			} else {
				GameManager.Instance.LogColor("Failed to report score", Color.green);
			}
		});
	}

    public void ShowLevelLeaderboard() {
        // The "StartLevel" scene shows the all-leaderboards UI; other scenes use their build index
        // as the level ID.
        if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "StartLevel") {
            ShowGeneralLeaderboard();
        } else {
            ShowLevelLeaderboard(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        }
    }

	private string GetLeaderboard(int i_LevelID) {
		string leaderboardId;
        // TryGetValue leaves null for an unmapped level, which UpdateScore treats as "do not
        // report".
        JumpyLeaderboard.LeaderBoardsDic.TryGetValue(i_LevelID, out leaderboardId);
        return leaderboardId;
	}

	public void ShowLevelLeaderboard (int i_LevelID) {

		if (UnityEngine.Social.localUser.authenticated) {

			string leaderboard = GetLeaderboard(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
			GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboard);
		} else {
            GameManager.Instance.LogColor("ShowLevelLeaderboard - User is not authenticated!", Color.green);
            // The leaderboard is not shown after this sign-in; the user has to ask again.
            AuthenticateSocial();
		}
	}

	public void ShowGeneralLeaderboard() {
		if (UnityEngine.Social.localUser.authenticated) {
            UnityEngine.Social.ShowLeaderboardUI();
		} else {
            GameManager.Instance.LogColor("ShowGeneralLeaderboard - User is not authenticated!", Color.green);
            AuthenticateSocial();
		}
	}
}
