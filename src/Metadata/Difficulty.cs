namespace Metadata
{
	/// <summary>
	/// A song's difficulty class; the level itself is MusicTemplate.difficultyLev. The data stores the value by member name or number; the code names no member.
	/// </summary>
	public enum Difficulty
	{
	}
}
