/*
 * Store slot data: the character tile it drives, its price in points, its tint, and whether it is
 * still locked.
 */
using UnityEngine;
using System;

[Serializable]
public class StoreItem
{
    public Character Character;
    public int PointsValue = 100;
    public Color Color = Color.red;
    public bool IsLocked = true;
}
