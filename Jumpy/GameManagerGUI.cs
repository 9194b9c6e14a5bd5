/*
 * Drives the game's menu navigation and wraps the store, ad, social and revive actions that menu
 * buttons trigger. Every menu open goes through one coroutine: fade the Fader in, close the
 * current item unless the open is modal, open the target, update PreviousMenuItem and
 * CurrentMenuItem, then fade out. Star updates from ScoreManager are re-raised through this
 * class's own OnStarsUpdate event. Purchases first show a "Connecting to Store..." message and
 * start the store call one second later through a DOTween delayed call.
 */
using System;
using System.Collections;
using UnityEngine.UI;
using Kyub.AdMob;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Events;
using DG.Tweening;

public class GameManagerGUI : MonoBehaviour {
	/// <summary>
	/// Offset passed to every MenuGameObject.Open call; ScreenOffsetClose is passed to every Close
	/// call.
	/// </summary>
	public int ScreenOffsetOpen;
	public int ScreenOffsetClose = 1024;
	public float FadeDuartion = 0.4f;

	public GameScreens Screens;
	public GameMenuItems MenuItems;
	/// <summary>
	/// Set only when a non-modal open replaces a different current item whose IsScreen is true, so
	/// OpenPreviousMenuItem returns to the last full screen rather than to a popup.
	/// </summary>
	public MenuGameObject PreviousMenuItem;
	/// <summary>
	/// Changed only by non-modal opens; during a modal open it keeps pointing at the item
	/// underneath.
	/// </summary>
	public MenuGameObject CurrentMenuItem;
	public FaderScreen Fader;
	public UnityEngine.UI.Button NoADsButton;

	private GameManagerGUI() { }

	private static GameManagerGUI m_Instance = null;

	public event Action<MenuGameObject> OnMenuOpenEvent;
	public event Action<MenuGameObject> OnMenuCloseEvent;
	public event Action<int> OnStarsUpdate;

	/// <summary>
	/// Looks the component up with FindObjectOfType on first use and caches it; while none exists
	/// in the scene it returns null and searches again on every access.
	/// </summary>
	public static GameManagerGUI Instance {
		get {
			m_Instance = (m_Instance == null) ? FindObjectOfType<GameManagerGUI>() : m_Instance;
			return m_Instance;
		}
	}

	/// <summary>
	/// Every menu open calls the Fader, so a missing Fader pauses the editor here instead of
	/// failing later inside the coroutine.
	/// </summary>
	private void Awake() {
		if (Fader == null) {
			GameManager.Instance.LogColor("GameManagerGUI @ Please attach a fader", Color.red);
			Debug.Break();
		}
	}

	private void Start() {
		// Subscribed through a lambda, so this handler cannot later be removed from ScoreManager's
		// event.
		ScoreManager.Instance.OnStarsUpdateEvent += (i_StarsNumber) => OnStarsUpdate.InvokeSafe(i_StarsNumber);
		OpenMenuItem(Screens.StartLevel);
	}

	private void Instance_OnSplashFinished() {
		DOVirtual.DelayedCall(0.1f, () => {
			OpenMenuItem(Screens.StartLevel);
		});
	}

	public void OpenPreviousMenuItem() {
		OpenMenuItem(PreviousMenuItem);
	}

	public void OpenPreviousMenuItemWithFade() {
		OpenMenuItemWithFade(PreviousMenuItem);
	}

	/// <summary>
	/// Even with zero fade durations the open runs inside a coroutine, so the menu changes after
	/// the coroutine resumes, not before this call returns.
	/// </summary>
	public void OpenMenuItem(MenuGameObject i_MenuItem) {
		OpenMenuItemWithFadeIEnumerator(i_MenuItem, false, 0, 0);
	}

	public void OpenMenuItem(MenuGameObject i_MenuItem, bool i_IsModal) {
		OpenMenuItemWithFadeIEnumerator(i_MenuItem, i_IsModal, 0, 0);
	}

	//Fader
	public void OpenMenuItemWithFade(MenuGameObject i_MenuItem) {
		OpenMenuItemWithFadeIEnumerator(i_MenuItem, false, FadeDuartion, FadeDuartion);
	}

	public void OpenMenuItemWithFadeIEnumerator(MenuGameObject i_MenuItem, bool i_IsModal = false, float i_FadeInDuration = 0, float i_FadeOutDuration = 0) {
		StartCoroutine(openMenuItemWithFadeIEnumerator(i_MenuItem, i_IsModal, i_FadeInDuration, i_FadeOutDuration));
	}

	/// <summary>
	/// Order matters: the old item is closed, raising OnMenuCloseEvent, before OnMenuOpenEvent
	/// fires for the new one, and Previous is copied before Current is overwritten.
	/// </summary>
	IEnumerator openMenuItemWithFadeIEnumerator(MenuGameObject i_MenuItem, bool i_IsModal = false, float i_FadeInDuration = 0, float i_FadeOutDuration = 0) {
		Fader.FadeIn(i_FadeInDuration);
		yield return new WaitForSeconds(i_FadeInDuration);

		if (!i_IsModal) {
			CloseCurrentMenuItem();
		}

		OnMenuOpenEvent.InvokeSafe(i_MenuItem);
		i_MenuItem.Open(ScreenOffsetOpen);
		if (!i_IsModal) {
			// Example: with a GameOver popup (IsScreen false) current, opening LevelSelection
			// leaves PreviousMenuItem unchanged and makes LevelSelection current.
			if (CurrentMenuItem != null && (CurrentMenuItem != i_MenuItem && CurrentMenuItem.IsScreen)) {
				PreviousMenuItem = CurrentMenuItem;
			}
			CurrentMenuItem = i_MenuItem;
		}
		
		// The fade-out starts right after the new item opens; nothing waits for it to finish.
		Fader.FadeOut(i_FadeOutDuration);

		// A modal open leaves CurrentMenuItem as it was and pushes that item behind the modal,
		// which must later be closed explicitly.
		if (i_IsModal && CurrentMenuItem != null) {
			CurrentMenuItem.BringToBack();
		}
	}

	public void CloseMenuItem(MenuGameObject i_MenuItem) {
		i_MenuItem.Close(ScreenOffsetClose);
		OnMenuCloseEvent.InvokeSafe(i_MenuItem);
	}

	/// <summary>
	/// Closes without raising OnMenuCloseEvent, unlike CloseMenuItem.
	/// </summary>
	public void CloseMenuItemModal(MenuGameObject i_MenuItem) {
		i_MenuItem.Close(ScreenOffsetClose);
	}

	/// <summary>
	/// Does not clear CurrentMenuItem; the next non-modal open replaces it.
	/// </summary>
	public void CloseCurrentMenuItem() {
		if (CurrentMenuItem != null) {
			CloseMenuItem(CurrentMenuItem);
		}
	}

	public void RestartLevel() {
		CloseCurrentMenuItem();
		GameManager.Instance.RestartGame();
	}

	public void ShowStartLevelScreen() {
		OpenMenuItem(Screens.StartLevel);
	}

	public void ShowLevelSelectionScreen() {
		OpenMenuItemWithFadeIEnumerator(Screens.LevelSelection, false, FadeDuartion, FadeDuartion);
	}

	public void ShowGameOverMenu() {
		// The high-score level has its own game-over menu.
		if (GameManager.Instance.CurrentLevelID == Constants.HighScoreLevelID) {
			OpenMenuItem(MenuItems.GameOverHighScore);
		} else {
			OpenMenuItem(MenuItems.GameOver);
		}
	}

	public void ShowGameWonMenu() {
		OpenMenuItem(MenuItems.GameWon);
	}

	public void LoadLevel(int i_LevelNumber) {
		GameManager.Instance.LoadLevel(i_LevelNumber);
	}

	public void LoadNextLevel() {
		// Level IDs run from 1 to NumberOfLevels; with 10 levels, level 9 loads level 10 and level
		// 10 fades to level selection instead.
		if (GameManager.Instance.CurrentLevelData.ID < GameConfiguration.Instance.NumberOfLevels) {
			GameManager.Instance.LoadLevel(GameManager.Instance.CurrentLevelData.ID + 1);
		} else {
			OpenMenuItemWithFade(Screens.LevelSelection);
		}
	}

	public LevelData GetLevelData(int i_LevelID) {
		return GameManager.Instance.GetLevelData(i_LevelID);
	}

	public int GetCurrentStarsNumber() {
		return GameManager.Instance.CurrentLevelData.StarsNumberCurrent;
	}

	//SOCIAL
	public void ShareToFacebook() {
		ShareToFacebook(null);
	}

	public void ShareMulti() {
		SoomlaManager.Instance.Profile.MultiShare();
	}

	/// <summary>
	/// Coins are credited only when the share's success callback fires after the user confirms;
	/// declining the box does nothing. i_Success is invoked after the reward message.
	/// </summary>
	public void ShareToFacebook(Action i_Success = null) {
		int InteractionGainCoins = 25;
		MessageBox.ShowWithCoin("Facebook Sharing",
			"Would you like to share your score to your wall and gain "+ InteractionGainCoins + " coins?",
			InteractionGainCoins,
			() => {
				SoomlaManager.Instance.Profile.ShareToFacebook(() => {

					ScoreManager.Instance.UpdateCoinHighScoreLevel(InteractionGainCoins);
					MessageBox.Show("Congratulation", "You received "+ InteractionGainCoins + " points", MessageBox.eMessageBoxType.Ok);

					i_Success.InvokeSafe();
				});

			}, null);
	}

	public void ShareToFacebookWithoutMsgBox() {
		ShareToFacebookWithoutMsgBox(null);
	}

	public void ShareToFacebookWithoutMsgBox(Action i_Success = null) {
		SoomlaManager.Instance.Profile.ShareToFacebook(i_Success);		
	}

	public void InviteFaceookFriends() {
		InviteFaceookFriends(null);
	}

	public void InviteFaceookFriends(Action i_Success = null) {
		SoomlaManager.Instance.Profile.InviteFacebookFriends(i_Success);
	}

	public void LikeFacebookPage() {
		OpenFacebookPage();
	}

	public void BuyRemoveADs() {
		// A no-op when ads are already disallowed; the one-second delay lets the store message
		// appear before the purchase starts.
		if (SoomlaManager.Instance.AreADsAllowed()) {
			MessageBox.Show("Remove Ads", "Connecting to Store...", MessageBox.eMessageBoxType.Ok);
			DOVirtual.DelayedCall(1f, () => {
				SoomlaManager.Instance.BuyRemoveADs();
			});

		} 
	}

	public void BuyLevelUnlock(int i_LevelID, bool i_Interaction = false) {

		// The analytics string carries the user hash and level ID, with a separate tag when the
		// unlock comes from an interaction.
		string buyLevelUnlockAnalyticsEvent = string.Format("{0} - BuyLevelUnlock: {1}", GameManager.Instance.UserUniqueHash, i_LevelID);

		if (i_Interaction) {

			buyLevelUnlockAnalyticsEvent = string.Format("{0} - BuyLevelUnlock (Interaction): {1}", GameManager.Instance.UserUniqueHash, i_LevelID);
		}

		GameManager.Instance.LogAnalyticsEvent(buyLevelUnlockAnalyticsEvent, "0", "0", 0, false);

		// With the debug flag set, the store is skipped and the level is unlocked directly.
		if (GameConfiguration.Instance.IsDebugLogEnabled) {
			GameManager.Instance.UnlockLevel(i_LevelID);
		} else {
			MessageBox.Show("Level Unlock", "Connecting to Store...", MessageBox.eMessageBoxType.Ok);
			DOVirtual.DelayedCall(1f, () => {
				SoomlaManager.Instance.BuyLevelUnlock(i_LevelID);
			});

		}
	}

	public void OpenStorePage() {
		Application.OpenURL(Constants.GooglePlayLink);
	}

	public void OpenFacebookPage() {
		Application.OpenURL(Constants.FacebookLink);
	}


	public void BuyCoins(int i_Coins) {

		string buyCoinsAnalyticsEvent = string.Format("{0} - BuyCoins: {1}", GameManager.Instance.UserUniqueHash, i_Coins);

		GameManager.Instance.LogAnalyticsEvent(buyCoinsAnalyticsEvent, "0", "0", 0, false);

		// Here the store bypass needs both the debug flag and the editor; coins are then added
		// directly.
		if (GameConfiguration.Instance.IsDebugLogEnabled && Application.isEditor) {
			ScoreManager.Instance.UpdateCoinHighScoreLevel(i_Coins);
		} else {
			MessageBox.Show("Buying " + i_Coins + " Coins", "Connecting to Store...", MessageBox.eMessageBoxType.Ok);
			DOVirtual.DelayedCall(1f, () => {
				SoomlaManager.Instance.BuyCoins(i_Coins);
			});
		}

	}

	/// <summary>
	/// Example: 50 coins and a cost of 30 leave 20 and raise the revive event. ReviveRewardVideo
	/// passes 0, so nothing is deducted for any non-negative balance. When coins are short,
	/// answering Yes only starts a 100-coin pack purchase; no revive happens in this call.
	/// </summary>
	public void RevivePlayer(int i_CoinsToReduce) {
		if (GameManager.Instance.GeneralGameData.TotalPoints >= i_CoinsToReduce) {			
			ScoreManager.Instance.UpdateCoinHighScoreLevel(-i_CoinsToReduce);
			JumpyEvents.OnRevivePlayer.InvokeSafe();
		} else {
			MessageBox.Instance.ShowMessageBox("Not Enough Coins", "Would you like to buy 100 Coins to revive?",
				MessageBox.eMessageBoxType.YesNo, () => {
					GameManagerGUI.Instance.BuyCoins(JumpyiAP.COIN_PACK_100.CurrencyAmount);
				});
		}
	}

	public void ReviveRewardVideo() {
		AdsManager.Instance.ShowRewardedVideo(0, () => { RevivePlayer(0); });
	}

	public void ShowRewardVideo() {
		// The value is read before the video starts so the reward message shows the same amount
		// that was requested; no coins are added in this method.
		int rewardVideoCoinsValue = GameManager.Instance.RewardVideoCoinsValue;
		AdsManager.Instance.ShowRewardedVideo(rewardVideoCoinsValue, () => {
			MessageBox.Show("Congratulation", "You received "+ rewardVideoCoinsValue + " points", MessageBox.eMessageBoxType.Ok);
		});
	}

}
