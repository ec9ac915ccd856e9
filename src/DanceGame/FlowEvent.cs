/*
 * Values run 0 to 4 in declaration order; Exit is 2.
 */
namespace DanceGame
{
	public enum FlowEvent
	{
		a,
		c,
		Exit,
		LeaveRoom,
		Quit
	}
}
