/*
 * Stores string-keyed BrickObject pairs in a public list that Unity can serialize. BrickObjectKvp
 * keeps its value in a plain field. BrickObjectDictionary exposes that list to the base dictionary
 * through KeyValuePairs and SetKeyValuePair.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

[Serializable]
public sealed class BrickObjectKvp : UnityNameValuePairCustom<BrickObject>
{
    /// <summary>
    /// This is a public field so that Unity serializes the value. The base constructor's Value
    /// assignment dispatches to the override below and ends up here.
    /// </summary>
    public BrickObject value;

    public BrickObjectKvp(string key, BrickObject value)
        : base(key, value)
    {

    }

    public override BrickObject Value
    {
        get
        {
            return value;
        }
        set
        {
            this.value = value;
        }
    }
}

[Serializable]
public class BrickObjectDictionary : UnityDictionaryCustom<BrickObject>
{
    public List<BrickObjectKvp> values;

    protected override List<UnityKeyValuePairCustom<string, BrickObject>> KeyValuePairs
    {
        get
        {
            if (values == null)
                return null;

            // Returns a new list over the same pair objects, so adding to or removing from it
            // leaves values unchanged.
            return values.ConvertAll(x => (UnityKeyValuePairCustom<string, BrickObject>)x);
        }
        set
        {
            if (value == null)
                values = new List<BrickObjectKvp>();
            else
                values = value.ConvertAll(x => new BrickObjectKvp(x.Key, x.Value));
        }
    }

    protected override void SetKeyValuePair(string k, BrickObject v)
    {
        int index = values.FindIndex(x => x.Key == k);
        if (index != -1)
        {
            // A null value removes the first pair with key k instead of storing null.
            if (v == null)
                values.RemoveAt(index);
            else
                values[index] = new BrickObjectKvp(k, v);
        }
        else
            values.Add(new BrickObjectKvp(k, v));
    }
}
