using UnityEngine;

public static class ExtendedUInt
{
	/// <summary>
	/// 0xRRGGBB to an opaque colour; the top byte is ignored. 0x3399CC gives (0.2, 0.6, 0.8, 1).
	/// </summary>
	public static Color ToColor3(this uint value)
	{
		return new Color(((value >> 16) & 0xFF) / 255f, ((value >> 8) & 0xFF) / 255f, (value & 0xFF) / 255f, 1f);
	}

	/// <summary>
	/// 0xAARRGGBB to a colour, the packing ExtendedColor.ToInt32 makes.
	/// </summary>
	public static Color ToColor4(this uint value)
	{
		return new Color(((value >> 16) & 0xFF) / 255f, ((value >> 8) & 0xFF) / 255f, (value & 0xFF) / 255f, ((value >> 24) & 0xFF) / 255f);
	}
}
