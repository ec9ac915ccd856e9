namespace Gameplay
{
	/// <summary>
	/// Play phase of the room, sent with RoomCreate. Stage rooms (c, d) take their game mode from
	/// the stage's sub-chapter, the arena room (f) from the arena's star template.
	/// </summary>
	public enum RoomMode
	{
		a,
		b,
		c,
		d,
		e,
		f,
		Match,
		Matched,
		Solo,
		StarIOS,
		StarLobby,
		Normal = a,
		StageSingleplayer = c,
		WorldChampion = c,
		StageMultiplayer = d,
		WorldThird = d,
		Meet = e,
		DivisionFinals = f
	}
}
