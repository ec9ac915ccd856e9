/*
 * Four states numbered 0 to 3, with Tutorial an alias of the last.
 */
namespace DanceGame
{
	public enum LeisureState
	{
		a,
		b,
		c,
		d,
		Tutorial = d
	}
}
