namespace ListItems
{
	/// <summary>
	/// Which beat the star countdown counts from: the player's reference beat or the note
	/// processor's progress beat.
	/// </summary>
	public enum CountdownKind
	{
		CountFromFirst,
		CountFromEnd,
		Default = CountFromFirst,
		b = CountFromEnd
	}
}
