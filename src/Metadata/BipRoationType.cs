namespace Metadata
{
	/// <summary>
	/// How an emote turns the character. The data stores member names.
	/// </summary>
	public enum BipRoationType
	{
		None,
		Reverse,
		Left,
	}
}
