using UnityEngine;

namespace App.Layout
{
	/// <summary>
	/// Turns a 0xRRGGBB colour value, as item templates store it, into an opaque colour. For
	/// example 0x3399CC gives (0.2, 0.6, 0.8, 1).
	/// </summary>
	public static class ColorHelper
	{
		public static Color ToColor(int rgb)
		{
			return ExtendedUInt.ToColor3((uint)rgb);
		}

		public static Color UintToColor(int rgb) { return ToColor(rgb); }
		public static Color FromRgb(int rgb) { return ToColor(rgb); }
		public static Color FromRGB(int rgb) { return ToColor(rgb); }
		public static Color GetColor(int rgb) { return ToColor(rgb); }
		public static Color RestoreFromUInt(int rgb) { return ToColor(rgb); }
		public static Color decodeNameColor(int rgb) { return ToColor(rgb); }
	}
}
