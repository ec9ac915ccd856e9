namespace Gameplay
{
	/// <summary>
	/// Kind of a player in the scene, and of the local player in its room. c is the local player;
	/// Up and Down, sent to switch between dancing and watching, are Dancer and Looker.
	/// </summary>
	public enum PlayerRole
	{
		Normal,
		a,
		c,
		d,
		Other,
		partner,
		Abandoned,
		Dancer,
		Looker,
		Solo,
		PLAYROOM_INVALID_TYPE,
		Play,
		Leisure,
		FreePlay,
		StarTouch,
		SingDuet,
		PK,
		dance,
		pv,
		Locked,
		PLAYER_TEAM_A,
		Local = c,
		Up = Dancer,
		Player = Dancer,
		Down = Looker,
		Spectator = Looker,
		PLAYER_WATCH = Looker,
		Audience = Looker,
		Guest = Looker,
		Single = Solo
	}
}
