namespace Metadata
{
	/// <summary>
	/// The kind of world the player is in. The data stores member names.
	/// </summary>
	public enum WorldType
	{
		LoginWorld,
		RoleCreateRoom,
		WaitHall,
		WaitRoom,
		PlayRoom,
		GangUp,
	}
}
