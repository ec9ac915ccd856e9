namespace Metadata
{
	/// <summary>
	/// A shop of the game; All lists every item. The data stores member names.
	/// </summary>
	public enum ShopType
	{
		Invalid = -1,
		Common,
		Luxury,
		Lover,
		Baby,
		All,
	}
}
