/*
 * Runs the character store. It reads the unlocked and selected characters from GameManager's saved
 * general data, pushes price, tint and lock state into each Character tile, and handles buying and
 * selecting. BuyCharacter, on a purchase, and SelectCharacter change the saved data, save it and
 * call RefreshStore again, so the tiles follow each change. Character tiles reach the store
 * through the Instance property.
 */
using MELVANOR;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StoreManager : MonoBehaviour
{
    private StoreManager() { }

    #region Singleton
    private static StoreManager m_Instance = null;

    public static StoreManager Instance
    {
        get
        {
            // The first access searches the scene with FindObjectOfType and caches the result. A
            // null result leads to another search on the next access.
            m_Instance = (m_Instance == null) ? FindObjectOfType<StoreManager>() : m_Instance;
            return m_Instance;
        }
    }
    #endregion

    public List<StoreItem> Characters;
    private Character m_PreviousSelectedCharacter;

    private void Start()
    {
        // Treating the first tile as the previously selected one means the first refresh copies
        // the selected tile's plain button colors onto it.
        if (Characters.Count >= 1)
            m_PreviousSelectedCharacter = Characters[0].Character;
        RefreshStore();
    }

    public void RefreshStore()
    {
        //--UnLock Characters
        for (int i = 0; i < GameManager.Instance.GeneralGameData.CharacterUnLockedList.Count; i++)
        {
            // Saved ids are used directly as list positions, so an id at or beyond
            // Characters.Count throws. This loop only clears IsLocked and never locks an item
            // again.
            var characterid = GameManager.Instance.GeneralGameData.CharacterUnLockedList[i];
            Characters[characterid].IsLocked = false;
        }

        var selectedCharacterIndex = GameManager.Instance.GeneralGameData.CharacterSelectedIndex;

        for (int i = 0; i < Characters.Count; i++)
        {
            var storeItem = Characters[i];
            storeItem.Character.CharacterImage.color = storeItem.Color;
            storeItem.Character.PointsLabel.text = storeItem.PointsValue.ToString();
            storeItem.Character.PointsValue = storeItem.PointsValue;

            if (storeItem.IsLocked)
                storeItem.Character.Lock();
            else
                storeItem.Character.UnLock();

            // Before the highlight, the selected tile's current colors are copied onto the
            // previously selected tile to undo its highlight. Then the selected tile's normal
            // color is set to its pressed color. Switching from A to an unhighlighted B gives A
            // the plain colors B had and gives B the pressed look.
            if (selectedCharacterIndex == i)
            {
                var colors = storeItem.Character.UnLockedButton.colors;
                if (m_PreviousSelectedCharacter != null)
                    m_PreviousSelectedCharacter.UnLockedButton.colors = colors;
                colors.normalColor = colors.pressedColor;
                storeItem.Character.UnLockedButton.colors = colors;
                m_PreviousSelectedCharacter = storeItem.Character;
            }
        }
    }

    public void BuyCharacter(Character i_Character)
    {
        var pointsRequired = i_Character.PointsValue;
        // A purchase goes through only when the saved TotalPoints cover the price.
        // UpdateCoinHighScoreLevel receives the price negated so that it is taken away.
        if (GameManager.Instance.GeneralGameData.TotalPoints >= pointsRequired)
        {
            ScoreManager.Instance.UpdateCoinHighScoreLevel(-pointsRequired);
            GameManager.Instance.GeneralGameData.CharacterUnLockedList.Add(i_Character.Id);
            GameManager.Instance.SaveLevelData();
            RefreshStore();
        }
        else
        {
            // Without enough points, the player is offered a coin pack sized to the price. A price
            // of 500 prompts for the 1000 pack, and a price above 1000 gets no prompt.
            if (pointsRequired <= 250)
                MessageBox.Instance.ShowMessageBox("Buy Coins", "Would you like to buy 250 Coins, to buy this character?", MessageBox.eMessageBoxType.YesNo, () =>
                {
                    GameManagerGUI.Instance.BuyCoins(JumpyiAP.COIN_PACK_250.CurrencyAmount);
                });
            else if (pointsRequired <= 1000)
                MessageBox.Instance.ShowMessageBox("Buy Coins", "Would you like to buy 1000 Coins, to buy this character?", MessageBox.eMessageBoxType.YesNo, () =>
                {
                    GameManagerGUI.Instance.BuyCoins(JumpyiAP.COIN_PACK_1000.CurrencyAmount);
                });
        }
    }

    public void SelectCharacter(Character i_Character)
    {
        // The selection is stored by Id, the same value RefreshStore compares with each list
        // position.
        GameManager.Instance.GeneralGameData.CharacterSelectedIndex = i_Character.Id;
        JumpyEvents.OnCharacterChanged.InvokeSafe();
        GameManager.Instance.SaveLevelData();
        RefreshStore();
    }
}
