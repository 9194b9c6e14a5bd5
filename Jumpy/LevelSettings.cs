/*
 * Serializable data classes for each level's look and music, for general player progress, and for
 * each level's completion. LevelData turns its current and best completion percentages into a star
 * count through CalculateStarsNumber.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class LevelSetting
{
    public string LevelName;
    public AudioClip[] LevelMusic;
    public bool IsEnabled;
    public Material BricksMaterial;
    public Color BrickTopColor;
    public Color BrickColor;
    public Color BackgroundColor;
}

[Serializable]
public class GeneralData
{
    public int CheckPointAmount;
    public bool DidUserRateUs;
    public bool DidUserLikeUs;
    public bool NeverShowShareButtonOnGameOver;
    public DateTime DateAdded;
    public bool IsDateSet;

    [ Obsolete("This is an obsolete property, use TotalPoints")]
    public int TotalScore;
    public int TotalPoints;
    public string UserName = string.Empty;
    public string UserUniqueHash;
    public int CharacterSelectedIndex;

    public List<int> CharacterUnLockedList;
}

[Serializable]
public class LevelData
{
    public int ID;
    public int CurrentLevelCompletePrecentage;
    public int MaxLevelCompletePrecentage;
    /// <summary>
    /// Locked by default, and the constructor sets it again.
    /// </summary>
    public bool IsLocked = true;
    public int TotalAttempts;

    public LevelData(int i_LevelID)
    {
        ID = i_LevelID;
        IsLocked = true;
    }

    public string Name
    {
        get
        {
            // For example, ID 16 gives "Level16".
            return "Level" + ID;
        }
    }

    public int StarsNumberCurrent
    {
        get { return CalculateStarsNumber(CurrentLevelCompletePrecentage); }
    }

    public int StarsNumberHigh
    {
        get { return CalculateStarsNumber(MaxLevelCompletePrecentage); }
    }
    public int CalculateStarsNumber(int i_Precentage)
    {
        int starsNumber = 0;
        // Branches are tried in order and the first match wins. For example, 100 passes neither
        // range and reaches the last branch for 3 stars, while a percentage that no branch accepts
        // stays at 0.
        if (i_Precentage.IsBetween(25, 49))
        {
            starsNumber = 1;
        }
        else if (i_Precentage.IsBetween(50, 99))
        {
            starsNumber = 2;
        }
        else if (i_Precentage == 100)
        {
            starsNumber = 3;
        }
        return starsNumber;
    }
}
