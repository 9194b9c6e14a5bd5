/*
 * Holds project-wide settings in a ScriptableObject asset loaded from Resources. This includes
 * per-level settings, which are looked up by the active scene's name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class GameConfiguration : ScriptableObject
{
    [HideInInspector]
    public int LevelStartID = 0;

    private GameConfiguration() { }

    #region Singleton
    private static GameConfiguration m_Instance = null;

    public static GameConfiguration Instance
    {
        get
        {
            // m_Instance is never assigned, so every access calls Resources.Load for the asset
            // named GameConfiguration, which returns null when that asset is missing.
            return (m_Instance == null) ? Resources.Load<GameConfiguration>("GameConfiguration") : m_Instance;
        }
    }
    #endregion

    public Material BricksTransparentMaterial;
    public bool IsAudioEnabled = true;

    public bool IsGodMode;
    public bool IsPlayerJumpEnabled = true;

    public bool IsForceGameObjectSelection;
    public bool IsDebugLogEnabled;
    public int NumberOfLevels;

    public List<LevelSetting> LevelSettings = new List<LevelSetting>();

    public LevelSetting GetLevelSettingBySceneName(string i_SceneName)
    {
        LevelSetting levelSetting = null;

        // Matching is by substring, and the last match in the list wins. With LevelName entries
        // "Level1" then "Level10", a scene named "Level10" contains both and gets the second. No
        // match returns null.
        foreach (LevelSetting s in LevelSettings)
        {
            if (i_SceneName.Contains(s.LevelName))
            {
                levelSetting = s;
            }
        }
        return levelSetting;
    }

    public LevelSetting GetCurrentLevelSettings()
    {
        return GetLevelSettingBySceneName(SceneManager.GetActiveScene().name);
    }
}
