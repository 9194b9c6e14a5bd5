/*
 * Keeps the Canvas on this object bound to the current main camera, at start and after each scene
 * load. Its plane distance is -100 in the high-score scene and 10 in every other scene.
 */
using UnityEngine;

public class SetCanvasToMainCamera : MonoBehaviour
{
    private Canvas m_Canvas;

    void Start()
    {
        m_Canvas = GetComponent<Canvas>();
        if (m_Canvas != null)
        {
            // Camera.main may be null if no camera is tagged MainCamera; the canvas then keeps no
            // camera.
            m_Canvas.worldCamera = Camera.main;
        }
    }

    void OnLevelWasLoaded(int i_LevelID)
    {
        // The component is fetched again because a scene load may run before Start.
        m_Canvas = GetComponent<Canvas>();
        if (m_Canvas != null)
        {
            m_Canvas.worldCamera = Camera.main;
            if (i_LevelID == Constants.HighScoreLevelID)
            {
                // The plane distance applies when the canvas renders in camera space; each branch
                // sets it on every load, so no value carries over between scenes.
                m_Canvas.planeDistance = -100f;
            }
            else
            {
                m_Canvas.planeDistance = 10f;
            }
        }
    }
}
