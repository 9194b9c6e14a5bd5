/*
 * Keeps the linked StarsChanger in step with GameManagerGUI's star updates and resets it to zero
 * stars at the start of each level. It subscribes only when IsUpdateable is set and removes those
 * handlers on destroy.
 */
using UnityEngine;

public class StarsUpdater : MonoBehaviour
{
    public StarsChanger StarsChanger;
    public bool IsUpdateable;

    void Awake()
    {
        // Resets the stars on every instance, updateable or not, so each starts empty.
        StarsChanger.ShowStars(0);
        if (IsUpdateable)
        {
            GameManagerGUI.Instance.OnStarsUpdate += onStarsUpdate;
            GameManager.Instance.OnLevelGameStartEvent += Instance_OnLevelGameStartEvent;
        }
    }

    void OnDestroy()
    {
        // The handlers are removed only while both instances can still be reached. Without the
        // check, an instance already gone at teardown would fail here.
        if (IsUpdateable && GameManagerGUI.Instance != null && GameManager.Instance != null)
        {
            GameManagerGUI.Instance.OnStarsUpdate -= onStarsUpdate;
            GameManager.Instance.OnLevelGameStartEvent -= Instance_OnLevelGameStartEvent;
        }
    }

    private void Instance_OnLevelGameStartEvent(LevelData i_LevelData)
    {
        StarsChanger.ShowStars(0);
    }

    private void onStarsUpdate(int i_NumberOfStars)
    {
        UpdateStars(i_NumberOfStars);
    }

    public void UpdateStars(int i_StarsNumber)
    {
        StarsChanger.ShowStars(i_StarsNumber);
    }
}
