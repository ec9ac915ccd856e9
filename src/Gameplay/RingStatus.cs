/*
 * Status values of a ring; None is 0, a field's default.
 */
namespace Gameplay
{
	public enum RingStatus
	{
		None,
		Divorced,
		Relegation,
		TimedUpgrade
	}
}
