using System.Globalization;
using UnityEngine;

public static class Utility
{
    /**
     * Reads a "RRGGBB" hex string as an opaque colour.
     */
    public static Color HexToColor(string hex)
    {
        int value = int.Parse(hex, NumberStyles.HexNumber);
        return new Color(((value >> 16) & 0xFF) / 255.0f, ((value >> 8) & 0xFF) / 255.0f, (value & 0xFF) / 255.0f);
    }
}
