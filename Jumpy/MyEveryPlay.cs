/*
 * Records gameplay with Everyplay around each level. When enabled on a supported device, it
 * subscribes to the game manager's level start and end events. It starts recording once the sound
 * effect source reads time zero, and on level end stops recording and attaches level metadata. A
 * UI toggle is kept in step with the enabled flag, which Start sets to off. The public methods
 * replay the last recording or open the sharing dialog, showing message boxes when the device is
 * unsupported or recording is off.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MyEveryPlay : MonoBehaviour {

    public Toggle ToggleButton;
    public bool IsEveryPlayEnabled = true;
    public int FPS = 30;

    private Color LogColor;
	void Awake () {
        // Colour used for every log line this component writes.
        LogColor = Helper.GetColor("#FF9B00FF");

        // ToggleButton must be assigned because SetActive writes to it; if it is missing, this
        // logs in red and pauses the editor.
        if (!ToggleButton)
        {
            GameManager.Instance.LogColor("MyEveryPlay - Awake @ Warning: ToggleButton is null", Color.red);
            Debug.Break();
        }
	}
	void Start () {
        Everyplay.SetDisableSingleCoreDevices(true);
        Everyplay.SetLowMemoryDevice(true);
        Everyplay.SetTargetFPS(FPS);
        // Recording starts off: the toggle is cleared, and no handlers are subscribed until
        // SetActive(true) is called.
        SetActive(false);
	}

    public void SetActive(bool i_IsActive)
    {
        ToggleButton.isOn = i_IsActive;
        IsEveryPlayEnabled = i_IsActive;
        // Turning off only clears the flag and the toggle; handlers stay subscribed, and
        // OnLevelGameStartEvent checks IsEveryPlayEnabled, so no new recording starts.
        if (i_IsActive)
        {
            if (Everyplay.IsSupported())
            {
                GameManager.Instance.LogColor("EveryPlay - SetActive @ This device is Supported!", LogColor);

                // Removing before adding keeps each handler subscribed once however often recording
                // is switched on.
                Everyplay.ReadyForRecording -= Everyplay_ReadyForRecording;
                GameManager.Instance.OnLevelGameStartEvent -= OnLevelGameStartEvent;
                GameManager.Instance.OnLevelGameEndEvent -= OnLevelGameEndEvent;
                Everyplay.ReadyForRecording += Everyplay_ReadyForRecording;
                GameManager.Instance.OnLevelGameStartEvent += OnLevelGameStartEvent;
                GameManager.Instance.OnLevelGameEndEvent += OnLevelGameEndEvent;
            }
            else
            {
                GameManager.Instance.LogColor("EveryPlay - SetActive @ This device is NOT Supported!", LogColor);

                // On an unsupported device, handlers from any earlier subscription are removed.
                Everyplay.ReadyForRecording -= Everyplay_ReadyForRecording;
                GameManager.Instance.OnLevelGameStartEvent -= OnLevelGameStartEvent;
                GameManager.Instance.OnLevelGameEndEvent -= OnLevelGameEndEvent;
            }

        }
        else
        {
            GameManager.Instance.LogColor("EveryPlay - SetActive @ EveryPlay is not enabled!", LogColor);
        }
    }

    private void Everyplay_ReadyForRecording(bool i_Enabled)
    {
        GameManager.Instance.LogColor("Everyplay - IsReadyForRecording: " + i_Enabled, LogColor);
    }

    private void OnLevelGameStartEvent(LevelData i_LevelData)
    {

        // Both conditions must hold; the branches below only choose which reason gets logged.
        if (Everyplay.IsRecordingSupported() && IsEveryPlayEnabled)
        {
            GameManager.Instance.LogColor("Everyplay - OnLevelGameStartEvent @ Start Recording", LogColor);
            StartCoroutine(startRecording());
        }
        else
        {
            if (Everyplay.IsRecordingSupported() == false)
            {
                GameManager.Instance.LogColor("Everyplay - OnLevelGameStartEvent @ Recording is not supported.", LogColor);
            }
            else if (IsEveryPlayEnabled == false)
            {
                GameManager.Instance.LogColor("Everyplay - OnLevelGameStartEvent @ Recording is not enabled", LogColor);
            }
            else
                GameManager.Instance.LogColor("Everyplay - OnLevelGameStartEvent @ Recording failed for unknown reason", LogColor);
        }

    }

    /// <summary>
    /// Polls once per frame: while the sound effect source's time is not zero, it waits a frame and
    /// starts a fresh copy of itself, so recording begins on the first frame where that time reads
    /// zero.
    /// </summary>
    IEnumerator startRecording()
    {
        bool isSoundFxStopped = SoundManager.Instance.FXAudioSource.time == 0;
        if (isSoundFxStopped)
        {
            Everyplay.StartRecording();
            GameManager.Instance.LogColor("Everyplay - startRecording CoRoutine @ Start Recording!", LogColor);
            yield return null;
        }
        else
        {
            yield return null;
            StartCoroutine(startRecording());
        }
    }

    /// <summary>
    /// Stops recording whether or not recording was enabled, then tags the recording with this
    /// level's data.
    /// </summary>
    private void OnLevelGameEndEvent(LevelData i_LevelData)
    {
            GameManager.Instance.LogColor("Everyplay - OnLevelGameEndEvent @ Stop Recording", LogColor);
            // A startRecording still waiting for the sound effects would start after this stop.
            StopAllCoroutines();
            Everyplay.StopRecording();
            
        // The metadata records the level ID, the attempt count, and the current and best
        // completion percentages.
        Everyplay.SetMetadata("LevelID", i_LevelData.ID);
        Everyplay.SetMetadata("TotalAttempts", i_LevelData.TotalAttempts);
        Everyplay.SetMetadata("CurrentScore", i_LevelData.CurrentLevelCompletePrecentage);
        Everyplay.SetMetadata("MaxScore", i_LevelData.MaxLevelCompletePrecentage);
    }

    /// <summary>
    /// Checks device support first, then the enabled flag, and shows a message box and returns at
    /// the first that fails.
    /// </summary>
    public void PlayerLastRecording()
    {
        if (!Everyplay.IsSupported())
        {
            GameManager.Instance.LogColor("Everyplay - PlayerLastRecording @ MsgBox Not Supported!", LogColor);
            MessageBox.Show("Game Replay", "Sorry, your device is not supported.", 
                MessageBox.eMessageBoxType.Ok, null, null, false);
            return;
        }

        if (IsEveryPlayEnabled == false)
        {
            GameManager.Instance.LogColor("Everyplay - PlayerLastRecording @ EveryPlay Not Enabled!", LogColor);
            MessageBox.Show("Game Replay", "Recording has been disabled.\n You can enable it on the Help menu.",
                MessageBox.eMessageBoxType.Ok, null, null, false);
            return;
        }

        GameManager.Instance.LogColor("Everyplay - PlayerLastRecording", LogColor);
        Everyplay.PlayLastRecording();
    }

    /// <summary>
    /// Opens the sharing dialog without checking support or the enabled flag.
    /// </summary>
    public void ShowSharingModal()
    {
        GameManager.Instance.LogColor("Everyplay - ShowSharingModal", LogColor);
        Everyplay.ShowSharingModal();
    }

}
