/*
 * Tracks the bricks of a level layout and keeps LastBrick current by subscribing to
 * JumpyEvents.LevelLayoutUpdateLastBrick in Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelLayout : MonoBehaviour
{
    public BrickObject FirstBrick;
    public BrickObject LastBrick;
    public List<BrickObject> BricksList = new List<BrickObject>();
    public BrickObjectDictionary BricksListPrecentageDictionary = new BrickObjectDictionary();

    public int BricksListCount;
    public int BricksDictionaryCount;

    void Start()
    {
        JumpyEvents.LevelLayoutUpdateLastBrick += LevelLayoutUpdateLastBrick;
    }

    private void LevelLayoutUpdateLastBrick(BrickObject i_LastBrick)
    {
        // Null notifications are ignored, so LastBrick keeps its previous brick.
        if (i_LastBrick != null)
        {
            LastBrick = i_LastBrick;
        }
    }
}
