/*
 * Values 0 and 2 through 5; no member holds the value 1.
 */
namespace DanceGame
{
	public enum DanceType
	{
		a,
		c = 2,
		d,
		e,
		f
	}
}
