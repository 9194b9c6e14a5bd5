/*
 * Drives one character tile in the store UI. The tile shows either a locked or an unlocked
 * container and forwards button clicks to StoreManager, which sets its price, tint and lock state.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

[Serializable]
public class Character : MonoBehaviour
{
    /// <summary>
    /// StoreManager uses this both as an index into its Characters list and as the saved selected
    /// index, so it must match the tile's list position.
    /// </summary>
    public int Id;
    public GameObject LockedContainer;
    public GameObject UnLockedContainer;
    public Button LockedButton;
    public Button UnLockedButton;
    public Image CharacterImage;
    public Text PointsLabel;
    public int PointsValue=100;


    /// <summary>
    /// Runs when the component is added or reset in the editor, and fills the references from child
    /// objects found by name.
    /// </summary>
    void Reset()
    {
        LockedContainer = gameObject.FindObject("Locked", true);
        UnLockedContainer = gameObject.FindObject("UnLocked", true);
        LockedButton = LockedContainer.GetComponent<Button>();
        UnLockedButton = UnLockedContainer.GetComponent<Button>();
        CharacterImage = gameObject.FindObject("Ball Image", true).GetComponent<Image>();
        PointsLabel = gameObject.FindObject("Points Label", true).GetComponent<Text>();
    }

    /// <summary>
    /// A click on the locked button tries to buy the character, and a click on the unlocked button
    /// selects it. A null button simply gets no listener.
    /// </summary>
    void Awake()
    {
        if (LockedButton != null)
            LockedButton.onClick.AddListener(() =>
            {
                StoreManager.Instance.BuyCharacter(this);
            });

        if (UnLockedButton != null)
            UnLockedButton.onClick.AddListener(() =>
            {
                StoreManager.Instance.SelectCharacter(this);
            });
    }

    public void UnLock()
    {
        LockedContainer.SetActive(false);
        UnLockedContainer.SetActive(true);
    }

    public void Lock()
    {
        LockedContainer.SetActive(true);
        UnLockedContainer.SetActive(false);
    }

}
