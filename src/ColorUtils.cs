/*
 * Converts between Unity colours and six-digit RRGGBB hex strings, ignoring alpha in both
 * directions.
 */
using UnityEngine;

public class ColorUtils
{
    public static string ColorToHex(Color32 color)
    {
        // X2 pads each channel to two uppercase digits, so (255, 16, 0) gives "FF1000".
        return color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2");
    }

    public static Color HexToColor(string hex)
    {
        // Input needs at least six hex digits with no leading '#'. For example, "FF8000" yields
        // 255, 128, 0 at full alpha.
        byte r = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
        byte g = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
        byte b = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
        return new Color32(r, g, b, 0xff);
    }
}
