using System;
using UnityEngine;

/// <summary>
/// The colors a brick is drawn in: its top and its sides.
/// </summary>
[Serializable]
public class BrickColor
{
    public Color TopColor;
    public Color SideColor;
}
