namespace Gameplay
{
	/// <summary>
	/// Which price of a shop item is paid: a (seven days) is price slot 0, b (forever) slot 2.
	/// </summary>
	public enum ItemPriceKind
	{
		a,
		ByItem,
		b,
		Normal = a,
		SevenDays = a,
		DAY7 = a,
		Alternate = b,
		Forever = b,
		FOREVER = b
	}
}
