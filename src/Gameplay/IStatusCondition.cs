namespace Gameplay
{
	/// <summary>
	/// Checks one kind of guide status against the game.
	/// </summary>
	public interface IStatusCondition
	{
		bool IsSatisfied(Metadata.GameStatusBase statusBase);
	}
}
