namespace Gameplay
{
	/// <summary>
	/// Echoed back by GetRoomIDByLogicID_Re: a enters the room, b asks for its brief info.
	/// </summary>
	public enum ClientFlag
	{
		a,
		b
	}
}
