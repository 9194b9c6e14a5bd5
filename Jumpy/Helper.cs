using System;
using UnityEngine;

/// <summary>
/// General helpers: a unique user id and colors from hex strings.
/// </summary>
public static class Helper
{
    /// <summary>
    /// A new id, unique to one user; DataManager keeps it in the saved data.
    /// </summary>
    public static string GetUniqueHash()
    {
        return Guid.NewGuid().ToString("N");
    }

    /// <summary>
    /// Reads "#RRGGBBAA" (or "#RRGGBB", opaque) into a color, e.g. "#FF000080" is half
    /// transparent red.
    /// </summary>
    public static Color GetColor(string i_Hex)
    {
        Color color;
        ColorUtility.TryParseHtmlString(i_Hex, out color);
        return color;
    }
}
