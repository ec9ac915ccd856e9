namespace Metadata
{
	/// <summary>
	/// The kind of a face animation. The data stores the value by member name or number; the code names no member.
	/// </summary>
	public enum FaceAnimationType
	{
	}
}
