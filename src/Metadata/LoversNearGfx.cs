namespace Metadata
{
	/// <summary>
	/// The effect shown when lovers are near; its value is a PlayerGfxType, 13 to 22 (WaitRoomWorld). The data stores the value by member name or number; the code names no member.
	/// </summary>
	public enum LoversNearGfx
	{
	}
}
