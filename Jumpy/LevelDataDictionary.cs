/*
 * Serializable dictionary from level ID to LevelData, kept in a public list of LevelDataKvp pairs
 * that Unity can serialize.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

[Serializable]
public class LevelDataDictionary : UnityDictionaryCustom<int, LevelData>
{
    public List<LevelDataKvp> values;

    protected override List<UnityKeyValuePairCustom<int, LevelData>> KeyValuePairs
    {
        get
        {
            if (values == null)
                return null;

            return values.ConvertAll(x => (UnityKeyValuePairCustom<int, LevelData>)x);
        }
        set
        {
            if (value == null)
                values = new List<LevelDataKvp>();
            else
                values = value.ConvertAll(x => new LevelDataKvp(x.Key, x.Value));
        }
    }

    protected override void SetKeyValuePair(int k, LevelData v)
    {
        // Keys are compared with ==, and only the first match is replaced or, for a null value,
        // removed.
        int index = values.FindIndex(x => x.Key == k);
        if (index != -1)
        {
            if (v == null)
                values.RemoveAt(index);
            else
                values[index] = new LevelDataKvp(k, v);
        }
        else
            values.Add(new LevelDataKvp(k, v));
    }
}
