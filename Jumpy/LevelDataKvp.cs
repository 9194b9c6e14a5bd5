/*
 * Fixes the key and value types of UnityKeyValuePairCustom to int and LevelData. The value is kept
 * in a public field that the Value property reads and writes.
 */
using UnityEngine;

[System.Serializable]
public sealed class LevelDataKvp : UnityKeyValuePairCustom<int, LevelData>
{
    public LevelData value;

    public LevelDataKvp(int key, LevelData value) : base(key, value)
    {
    }

    public override LevelData Value
    {
        get { return value; }
        set { this.value = value; }
    }
}
