namespace Metadata
{
	/// <summary>
	/// The kind of a message shown as an icon at the left of the screen. The data stores member names.
	/// </summary>
	public enum LeftMessageType
	{
		NewMail,
		NewFriend,
		SysMessage,
		NewClubMessage,
	}
}
