namespace Metadata
{
	/// <summary>
	/// A state bit of the player guide mask; 0x200 is kept set while the task panel is closed (PlayerGuideManager).
	/// </summary>
	public enum PlayerGuideStateEvent
	{
		NewhandWaitRoomEntered = 0x1,
		NormalWaitRoomEntered = 0x2,
		TaskPanelOpened = 0x100,
	}
}
