/*
 * Sort rules for the shop list; Default has value 0.
 */
namespace Gameplay
{
	public enum ShopSortRule
	{
		Default,
		PriceHigh,
		PriceLow,
		GameCoinFirst,
		BindRFirst
	}
}
