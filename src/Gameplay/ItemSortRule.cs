/*
 * Item sort rules, numbered 0 for all up to 4 for canSell.
 */
namespace Gameplay
{
	public enum ItemSortRule
	{
		all,
		expire,
		isoutofdate,
		nonexpire,
		canSell
	}
}
