namespace Metadata
{
	/// <summary>
	/// How an emote action plays: once, held, or while moving. The data stores member names.
	/// </summary>
	public enum ActionType
	{
		Instant,
		Persist,
		Move,
	}
}
