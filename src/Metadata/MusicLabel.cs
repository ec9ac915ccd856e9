namespace Metadata
{
	/// <summary>
	/// A label a song carries in the song list. The data stores the value by member name or number; the code names no member.
	/// </summary>
	public enum MusicLabel
	{
	}
}
