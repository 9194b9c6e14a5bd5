/*
 * Groups the saved general data with per-level data keyed by an int. The properties return the
 * held instances, so callers change them in place.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class GameDataManager
{
    private GeneralData GameGeneralData = new GeneralData();
    private Dictionary<int, LevelData> GameLevelData = new Dictionary<int, LevelData>();

    public GeneralData GeneralData
    {
        get { return GameGeneralData; }
    }
    public Dictionary<int, LevelData> LevelData
    {
        get { return GameLevelData; }
    }
}
