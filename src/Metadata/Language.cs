namespace Metadata
{
	/// <summary>
	/// A language of the game; its name is the folder of the fonts under interfaces/uifonts (Helper). The data stores the value by member name or number; the code names no member.
	/// </summary>
	public enum Language
	{
	}
}
