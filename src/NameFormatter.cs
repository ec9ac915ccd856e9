/// <summary>
/// Turns resource and layout paths into the names the caches and lookups key by.
/// </summary>
public static class NameFormatter
{
	const string BundleExtension = ".unity3d";

	/// <summary>
	/// "interfaces/UIlogin.unity3d" gives "UIlogin": the file name without folders or bundle
	/// extension.
	/// </summary>
	public static string GetResNameWithoutBundle(string path)
	{
		string name = path.Substring(path.LastIndexOf('/') + 1);
		if (name.EndsWith(BundleExtension))
			name = name.Substring(0, name.Length - BundleExtension.Length);
		return name;
	}

	/// <summary>
	/// "Root/Panel/Bg" gives "Root", the object a layout path starts from.
	/// </summary>
	public static string GetUiParentPath(string path)
	{
		int slash = path.IndexOf('/');
		return slash < 0 ? path : path.Substring(0, slash);
	}

	/// <summary>
	/// "Root/Panel/Bg" gives "Panel/Bg", the rest of a layout path below its root; a path with no
	/// '/' gives "".
	/// </summary>
	public static string GetChildName(string path)
	{
		int slash = path.IndexOf('/');
		return slash < 0 ? string.Empty : path.Substring(slash + 1);
	}

	/// <summary>
	/// "textures/hair_orig.unity3d" gives "orig": the part of the file name after its last '_',
	/// or "" when there is none.
	/// </summary>
	public static string GetVariant(string path)
	{
		string name = GetResNameWithoutBundle(path);
		int underscore = name.LastIndexOf('_');
		return underscore < 0 ? string.Empty : name.Substring(underscore + 1);
	}

	/// <summary>
	/// A name as shown above a character: null shows as "".
	/// </summary>
	public static string Format(string name)
	{
		return null == name ? string.Empty : name;
	}

	/// <summary>
	/// A value for a log upload field, with its spaces turned to '_'.
	/// </summary>
	public static string SpacesToUnderscores(string value)
	{
		return value.Replace(' ', '_');
	}
}
