/*
 * Hooks the attached Button to a yes/no message box that asks about more levels. Both answers log
 * an analytics event tagged with the user hash and this object's name, and only yes opens the
 * store page.
 */
using Gamestrap;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class RateUs : MonoBehaviour
{
    private Button m_Button;

    private void Start()
    {
        m_Button = this.GetComponent<Button>();
        m_Button.onClick.AddListener(rateUs);
    }

    private void rateUs()
    {
        MessageBox.Show("More Levels?", "Do you want more levels?", MessageBox.eMessageBoxType.YesNo, onYesClicked, onNoClicked);
    }

    private void onYesClicked()
    {
        // The event's first string holds the answer followed by the user hash.
        GameManager.Instance.LogAnalyticsEvent("Yes MoreLevels - " + GameManager.Instance.UserUniqueHash, this.name, "0", 0L);
        GameManagerGUI.Instance.OpenStorePage();
    }

    private void onNoClicked()
    {
        GameManager.Instance.LogAnalyticsEvent("No MoreLevels - " + GameManager.Instance.UserUniqueHash, this.name, "0", 0L);
    }
}
