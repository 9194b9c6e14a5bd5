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
        string hex = i_Hex.TrimStart('#');
        float red = Convert.ToByte(hex.Substring(0, 2), 16) / 255f;
        float green = Convert.ToByte(hex.Substring(2, 2), 16) / 255f;
        float blue = Convert.ToByte(hex.Substring(4, 2), 16) / 255f;
        float alpha = hex.Length >= 8 ? Convert.ToByte(hex.Substring(6, 2), 16) / 255f : 1f;

        return new Color(red, green, blue, alpha);
    }
}
