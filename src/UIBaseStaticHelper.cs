using UnityEngine;

public static class UIBaseStaticHelper
{
	/// <summary>
	/// The label colour tag for c, "[rrggbb]"; text after it shows in that colour.
	/// </summary>
	public static string _GetColorString(Color c)
	{
		Color32 c32 = c;
		return string.Format("[{0:x2}{1:x2}{2:x2}]", c32.r, c32.g, c32.b);
	}
}
