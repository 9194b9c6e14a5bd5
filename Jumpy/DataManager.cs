/*
 * Keeps the game's save data in a lazily created singleton and moves it to and from a binary file
 * under Application.persistentDataPath. Load reads the file if it has content, then fills in
 * whatever is missing: one LevelData per level ID from 0 to the configured count, the high-score
 * level, the first-run date, a user hash and a starting unlocked character. UpdateLevelLocks
 * recomputes each level's IsLocked from attempts, store balance and the previous level's best
 * result. The lookup methods read the same GameData dictionary.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

/// <summary>
/// DataMananger class.
/// Serialize and De-Serialize game Data to file.
/// </summary>
[Serializable]
public class DataManager
{
    #region Constructors
    private DataManager()
    {
        
    }
    #endregion

    #region Members
    private const string k_FileName = "/SavedGameData.gd";
    [SerializeField]
    public GameDataManager GameData = new GameDataManager();
    private static DataManager m_Instance = null;
    #endregion

    #region Properties
    /// <summary>
    /// Singleton instance of the piece.
    /// </summary>
    public static DataManager Instance
    {
        get
        {
            // Created on first access; later calls return that same object.
            m_Instance = (m_Instance == null) ? new DataManager() : m_Instance;
            return m_Instance;
        }
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// Saves the game data to file.
    /// </summary>
    public void Save()
    {
        BinaryFormatter formatter = new BinaryFormatter();

        // Save to file.
        FileStream file = File.Create(Application.persistentDataPath + k_FileName);
        // File.Create truncates any existing file, so each save replaces the whole previous
        // contents.
        formatter.Serialize(file, GameData);
        file.Close();

    }

    /// <summary>
    /// Loads the game data from file.
    /// </summary>
    public void Load(int i_NumberOfLevels)
    {
        try
        {
            BinaryFormatter formatter = new BinaryFormatter();

            // Load from file.            
            using (FileStream file = File.Open(Application.persistentDataPath + k_FileName, FileMode.OpenOrCreate))
            {
                // OpenOrCreate makes a missing file appear as an empty one; with zero length, the
                // default GameData created with the field is kept.
                if (file.Length > 0)
                {
                    GameData = (GameDataManager)formatter.Deserialize(file);
                }
            }

            // Create levelData if doesn't exist.
            for (int levelID = 0; levelID <= i_NumberOfLevels; levelID++)
			{
                // The loop bound is inclusive, so a count of 10 ensures 11 entries, IDs 0 through
                // 10. Entries already read from the file are left untouched.
                if (!IsLevelDataExists(levelID))
                {
                    GameData.LevelData.Add(levelID, new LevelData(levelID));
                }
            }

            // HighScore Level
            if (!IsLevelDataExists(Constants.HighScoreLevelID))
            {
                GameData.LevelData.Add(Constants.HighScoreLevelID, new LevelData(Constants.HighScoreLevelID));
            }

            // Init General Data
            if (!GameData.GeneralData.IsDateSet)
            {
                GameData.GeneralData.DateAdded = DateTime.Now;
                GameData.GeneralData.IsDateSet = true;
            }

            // Add unique hash for user
            if (GameData.GeneralData.UserUniqueHash == null)
            {
                GameData.GeneralData.UserUniqueHash = Helper.GetUniqueHash();
            }

            // Init Selected Skins
            if (GameData.GeneralData.CharacterUnLockedList == null)
            {
                GameData.GeneralData.CharacterUnLockedList = new List<int>();
                // Character 0 starts unlocked, so a newly created list is never empty.
                GameData.GeneralData.CharacterUnLockedList.Add(0);
            }
        }
        catch (Exception e)
        {
            // Any failure during reading or filling, such as a stored type that no longer
            // deserializes, resets the data, deletes the file and runs Load again, which then
            // starts from an empty file.
            GameManager.Instance.Log("Level Data Class changed...recreating game data file silently");
            GameManager.Instance.Log("Exception: " + e.Message);
            GameData = new GameDataManager();
            File.Delete(Application.persistentDataPath + k_FileName);
            Load(i_NumberOfLevels);
        }
    }

    /// <summary>
    /// Gets the user last unlocked level number.
    /// </summary>
    /// <returns>The user last unlocked level number.</returns>
    public int GetUserLastUnlockedLevelNumber()
    {
        // Scans downward from the highest level and stops at the first unlocked entry. If levels 1
        // to 3 are unlocked out of 10, it returns 3. If none is unlocked, the loop runs out and 0
        // is returned.
        int levelNumber = GameConfiguration.Instance.NumberOfLevels;
        for (; levelNumber >= 1; levelNumber--)
        {
            LevelData levelData;
            GameData.LevelData.TryGetValue(levelNumber, out levelData);
            if (levelData != null)
            {
                if (!levelData.IsLocked)
                {
                    break;
                }
            }
        }
        return levelNumber;
    }

    /// <summary>
    /// Recomputes IsLocked for levels 1 to the configured count. A level with attempts is unlocked.
    /// Otherwise it is locked when its store balance is 0, except level 1. Then a previous level
    /// finished at 100 percent unlocks it: level 4 with no attempts and zero balance is still
    /// unlocked if level 3's best is 100.
    /// </summary>
    public void UpdateLevelLocks()
    {
        for (int levelNumber = 1; levelNumber <= GameConfiguration.Instance.NumberOfLevels ; levelNumber++)
        {
            LevelData levelData;
            GameData.LevelData.TryGetValue(levelNumber, out levelData);
            if (levelData != null)
            {
                if (levelData.TotalAttempts > 0)
                {
                    levelData.IsLocked = false;
                }
                else
                {
                    levelData.IsLocked = SoomlaManager.Instance.GetLevelBalance(levelData.ID) == 0;
                    if (levelData.ID == 1)
                    {
                        levelData.IsLocked = false;
                    }
                }

                LevelData previousLevelData;
                GameData.LevelData.TryGetValue(levelData.ID - 1, out previousLevelData);
                if (previousLevelData != null && previousLevelData.MaxLevelCompletePrecentage == 100)
                {
                    levelData.IsLocked = false;
                }

                GameManager.Instance.LogColor(string.Format("DataManager @ Level: {0} Locked: {1}", levelData.ID, levelData.IsLocked), Color.yellow);
            }
        }
    }

    /// <summary>
    /// Gets the level data.
    /// </summary>
    /// <returns>The resource.</returns>
    /// <param name="i_LevelID">I level I.</param>
    public LevelData GetLevelData(int i_LevelID)
    {
        // Returns null when the ID has no entry or when the dictionary itself is null.
        LevelData levelData = null;
        if(GameData.LevelData != null)
        {
            GameData.LevelData.TryGetValue(i_LevelID, out levelData);
        }
        return levelData;
    }

    /// <summary>
    /// Determines whether level data exists the specified i_LevelID.
    /// </summary>
    public bool IsLevelDataExists(int i_LevelID)
    {
        LevelData levelData = null;
        // A key stored with a null value counts as missing, the same as an absent key.
        GameData.LevelData.TryGetValue(i_LevelID, out levelData);

        return levelData != null;
    }
    #endregion
}
