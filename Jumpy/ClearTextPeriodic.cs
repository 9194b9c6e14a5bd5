/*
 * Every three seconds, resets the debug text to its header once it holds 5000 or more characters,
 * keeping the log bounded.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClearTextPeriodic : MonoBehaviour
{
    public Text DebugText;


    void Start()
    {
        // Starts immediately and repeats every 3 seconds, so the text can overshoot the limit by
        // up to three seconds of output before it is trimmed.
        InvokeRepeating("clearText", 0f, 3f);
    }

    private void clearText()
    {
        if (DebugText.text.Length >= 5000)
        {
            DebugText.text = "Debug:\n";
            // Marks the text's layout and graphics for rebuild so the reset shows at once.
            DebugText.SetAllDirty();
        }
    }
}
