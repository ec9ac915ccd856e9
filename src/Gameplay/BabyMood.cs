namespace Gameplay
{
	/// <summary>
	/// Mood of a baby; its value indexes the mood expressions and picks the idle actions.
	/// </summary>
	public enum BabyMood
	{
		Calm
	}
}
