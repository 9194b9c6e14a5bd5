/*
 * Sets up a revive button that plays the click sound and then asks GameManagerGUI to revive the
 * player for PointsToReduce points. It also writes that cost into each assigned label.
 */
using Gamestrap.GlassEffect;
using UnityEngine;
using UnityEngine.UI;

public class ReviveButton : MonoBehaviour
{
    public int PointsToReduce;
    public Text[] TextLabels;
    private Button m_Button;

    private void Start()
    {
        m_Button = this.GetComponent<Button>();
        // Listeners added from script are cleared first so handlers don't stack, and the sound is
        // added before the revive call.
        m_Button.onClick.RemoveAllListeners();
        m_Button.onClick.AddListener(() => { SoundManager.Instance.PlayClickSound(); });
        m_Button.onClick.AddListener(() => { GameManagerGUI.Instance.RevivePlayer(this.PointsToReduce); });

        foreach (var textLabel in TextLabels)
        {
            if (textLabel != null)
            {
                textLabel.text = PointsToReduce.ToString();
            }
        }
    }
}
