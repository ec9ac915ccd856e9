namespace Gameplay
{
	/// <summary>
	/// One bit of the platform status mask.
	/// </summary>
	public enum PlatformStatus
	{
		None,
		Ready = 1
	}
}
