/*
 * Six key table kinds numbered 0 to 5, each followed by its Alt counterpart.
 */
namespace DanceGame
{
	public enum KeyTableType
	{
		Random,
		RandomAlt,
		Action,
		ActionAlt,
		Dual,
		DualAlt
	}
}
