namespace Gameplay
{
	/// <summary>
	/// Kind of a player in the scene, and of the local player in its room. c is the local player,
	/// and in a room its host, who may choose the room's mode (FreePlay) and enter the star arena
	/// from it (StarTouch); Up and Down, sent to switch between dancing and watching, are Dancer
	/// and Looker. The score lists' countdown kind is Play, also named Leisure.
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
		SingDuet,
		PK,
		dance,
		pv,
		Locked,
		PLAYER_TEAM_A,
		Local = c,
		FreePlay = c,
		StarTouch = c,
		Leisure = Play,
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
