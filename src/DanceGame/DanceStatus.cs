/*
 * Four states numbered 0 to 3, with Playing an alias of the last.
 */
namespace DanceGame
{
	public enum DanceStatus
	{
		a,
		b,
		c,
		d,
		Playing = d
	}
}
