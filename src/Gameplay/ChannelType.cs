namespace Gameplay
{
	/// <summary>
	/// How the platform logs in: the game's own login (Inner) or a platform SDK.
	/// </summary>
	public enum ChannelType
	{
		Inner,
		Sdk,
		Common,
		Internal = Inner
	}
}
