namespace Gameplay
{
	/// <summary>
	/// Kind of a non-dance action; b to d are the single ones (instant, persist, move), e to g the
	/// interactive ones.
	/// </summary>
	public enum NonDanceActionType
	{
		None,
		Instant,
		Solo,
		Paired,
		LinkedInstant,
		LinkedPaired,
		LinkedSolo,
		LinkedGroup,
		LinkedFollow,
		LinkedCustom
	}
}
