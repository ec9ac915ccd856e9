namespace Metadata
{
	/// <summary>
	/// The kind of an animation clip. The data stores the value by member name or number; the code names no member.
	/// </summary>
	public enum AnimationType
	{
	}
}
