/*
 * Hall kinds, as Game's HallType and RoomListHallType hold them.
 */
namespace Gameplay
{
	public enum HallKind
	{
		Lobby,
		NewHand,
		Normal,
		Free,
		PVP,
		Tutorial,
		b = NewHand,
		d = Free,
		e = PVP,
		Primary = NewHand,
		Advanced = Normal
	}
}
