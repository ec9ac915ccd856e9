namespace Metadata
{
	/// <summary>
	/// The screen a game helper entry opens (GameHelper). The data stores member names.
	/// </summary>
	public enum GameHelperTarget
	{
		ItemBag,
		Shop,
		ShoppingCart,
		Social,
		Task,
		ItemOper,
		Activity,
		Career,
		Rank,
		Synthetic,
		MakeFriend,
		PersonalInfo,
		WaitHall,
	}
}
