namespace ActivityControllers
{
	/// <summary>
	/// Chat channels. The number of a channel is written into voice links and read back from them.
	/// </summary>
	public enum ChannelType
	{
		Current,
		Whisper,
		SmallHorn,
		BigHorn,
		LuxuryHorn,
		Club,
		SystemMessage,
		Broadcast,
		Team,
		All = Current,
		World = Current,
		WaitChannel = Current,
		OtherChannel = SmallHorn,
		WorldSmall = SmallHorn,
		WorldBig = BigHorn,
		WorldBig2 = LuxuryHorn
	}
}
