namespace Metadata
{
	/// <summary>
	/// The baby skill a making formula belongs to, in the order of the baby skill tabs.
	/// </summary>
	public enum ItemMakeType
	{
		Magician,
		Designer,
		Stylist
	}
}
