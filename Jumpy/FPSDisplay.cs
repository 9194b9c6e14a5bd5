/*
 * Shows the frame time in milliseconds and the frame rate as an on-screen label, from a running
 * average of frame durations that is updated every frame and drawn in each GUI pass.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour {

    float deltaTime = 0.0f;
    public int x = 3;
    public int y = 7;

    void Update() {
        // Moves the average a tenth of the way toward the latest frame time, so a jump from 0.016
        // to 0.032 seconds shows 0.0176 after one frame.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
    }

    void OnGUI() {
        int h = Screen.height;

        GUIStyle style = new GUIStyle();
        float wper = x * Screen.width / 100;
        float hper = y * Screen.height / 100;

        Rect rect = new Rect(wper, hper, 100 * Screen.width, 100 * Screen.height);

        style.alignment = TextAnchor.UpperLeft;
        style.fontSize = h * 2 / 100;
        style.normal.textColor = new Color(255.0f, 255.0f, 255.0f, 1.0f);

        float msec = deltaTime * 1000.0f;
        float fps = 1.0f / deltaTime;
        if (Time.timeScale == 0)
            fps = 0;
        string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);

        GUI.Label(rect, text, style);
    }
}
