using System.Globalization;
using UnityEngine;

/// <summary>
/// Colour conversions.
/// </summary>
public static class ColorFormat
{
    /// <summary>
    /// Colour of "RRGGBB" or "RRGGBBAA" hex digits, with an optional leading '#'.
    /// </summary>
    public static Color HexToRGB(string hex)
    {
        hex = hex.TrimStart('#');
        float r = Channel(hex, 0);
        float g = Channel(hex, 2);
        float b = Channel(hex, 4);
        float a = hex.Length >= 8 ? Channel(hex, 6) : 1f;
        return new Color(r, g, b, a);
    }

    private static float Channel(string hex, int start)
    {
        return byte.Parse(hex.Substring(start, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture) / 255f;
    }
}
