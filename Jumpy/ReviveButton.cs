using Gamestrap.GlassEffect;
using UnityEngine;
using UnityEngine.UI;

public class ReviveButton : MonoBehaviour
{
    public int PointsToReduce;
    public Text[] TextLabels;
    private Button m_ButtonClickTween;

    private void Start()
    {
        m_ButtonClickTween = this.GetComponent<Button>();
        // Removing all listeners first drops any listeners set on the button in the Inspector,
        // leaving only the click sound and the revive call.
        m_ButtonClickTween.onClick.RemoveAllListeners();
        m_ButtonClickTween.onClick.AddListener(() => { SoundManager.Instance.PlayClickSound(); });
        m_ButtonClickTween.onClick.AddListener(() => { GameManagerGUI.Instance.RevivePlayer(this.PointsToReduce); });

        foreach (var TextLabel in TextLabels)
        {
            if (TextLabel != null)
            {
                // Each label shows the revive cost, as set in PointsToReduce.
                TextLabel.text = PointsToReduce.ToString();
            }
        }
    }
}
