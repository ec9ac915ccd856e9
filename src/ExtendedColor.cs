/// <summary>
/// Packs a Color into a 32-bit ARGB value, with alpha in the top byte and each channel scaled by
/// 255 and truncated. It also tests a color against Defaults.InvalidColor by exact equality on all
/// four channels.
/// </summary>
public static class ExtendedColor
{
	public static uint ToInt32(this UnityEngine.Color color)
	{
		uint	a	= (uint)(color.a * 255);
		uint	r	= (uint)(color.r * 255);
		uint	g	= (uint)(color.g * 255);
		uint	b	= (uint)(color.b * 255);
		
		return	(a << 24) | (r << 16) | (g <<  8) | b;
	}
	
	public static bool IsInvalid(this UnityEngine.Color color)
	{
		return	(global::App.Layout.Defaults.InvalidColor.r == color.r)
			&&	(global::App.Layout.Defaults.InvalidColor.g == color.g)
			&&	(global::App.Layout.Defaults.InvalidColor.b == color.b)
			&&	(global::App.Layout.Defaults.InvalidColor.a == color.a);
	}
}
