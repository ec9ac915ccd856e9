namespace Gameplay
{
	/// <summary>
	/// Step of a non-dance action: Waiting until it can start, Running its prepare clip, Looping,
	/// Ending with its end clip, then Finished.
	/// </summary>
	public enum NonDanceActionState
	{
		None,
		Waiting,
		Running,
		Looping,
		Ending,
		Finished
	}
}
