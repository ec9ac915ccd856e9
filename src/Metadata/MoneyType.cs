namespace Metadata
{
	/// <summary>
	/// A currency: R is paid money, RBinding its bound form, RAll either of the two, GameCoin the coin earned in game. MoneyCost.GetTotals and the names in MarryConfig and FriendCenterConfig are indexed by these values.
	/// </summary>
	public enum MoneyType
	{
		Invalid = -1,
		R = 0,
		GameCoin = 1,
		RBinding = 2,
		RAll = 3,
	}
}
