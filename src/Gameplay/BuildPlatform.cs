namespace Gameplay
{
	/// <summary>
	/// The platform a build is made for.
	/// </summary>
	public enum BuildPlatform
	{
		b
	}
}
