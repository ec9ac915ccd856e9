/*
 * Converts between six-digit hex colour strings and Unity Color values, with opaque white as the
 * fallback for malformed input.
 */
using System;
using UnityEngine;

namespace ActivityControllers
{
    internal static class ColorUtil
    {
        public static Color HexToColor(string htmlColorString)
        {
            // Any length other than six, or a non-hex digit caught below, yields white.
            if (htmlColorString.Length != 6)
            {
                return Color.white;
            }
            int num;
            try
            {
                num = Convert.ToInt32(htmlColorString, 16);
            }
            catch (FormatException)
            {
                return Color.white;
            }
            // About 1/255, scaling each byte to 0..1; "FF8000" gives r 1, g about 0.502 and b 0.
            float num2 = 0.003921569f;
            Color result = Color.white;
            result.r = num2 * (num >> 16 & 255);
            result.g = num2 * (num >> 8 & 255);
            result.b = num2 * (num & 255);
            result.a = 1f;
            return result;
        }

        public static string ColorToHex(Color color)
        {
            // Channels are truncated, not rounded, so g 0.502 gives 128. "X6" pads the result to
            // six uppercase digits.
            int num = ((int)(255f * color.r) << 16) + ((int)(255f * color.g) << 8) + (int)(255f * color.b);
            return num.ToString("X6");
        }
    }
}
