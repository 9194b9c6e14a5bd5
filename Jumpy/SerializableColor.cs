/*
 * Stores a Unity Color as four float fields so it can pass through serializers that handle plain
 * fields. GetColor builds a new Color from them.
 */
using UnityEngine;
using System;

[Serializable]
public class SerializableColor
{
    public float R;
    public float G;
    public float B;
    public float A;

    public SerializableColor(Color color)
    {
        R = color.r;
        G = color.g;
        B = color.b;
        A = color.a;
    }

    [SerializeField]
    public Color GetColor()
    {
        return new Color(R, G, B, A);
    }
}
