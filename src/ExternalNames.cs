using System.Text;

/// <summary>
/// Names that come from outside the game (platform friends) as the game's labels show them.
/// </summary>
internal static class ExternalNames
{
	/// <summary>
	/// Drops the characters the fonts cannot draw, the surrogate pairs (emoji and the other
	/// characters beyond the basic plane), so a name cut to length never splits one; a name made
	/// only of them gives "".
	/// </summary>
	public static string StripSurrogates(string text)
	{
		if (text == null)
			return null;
		StringBuilder result = new StringBuilder(text.Length);
		foreach (char c in text)
		{
			if (!char.IsSurrogate(c))
				result.Append(c);
		}
		return result.ToString();
	}
}
