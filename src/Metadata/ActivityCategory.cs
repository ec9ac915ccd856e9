namespace Metadata
{
	/// <summary>
	/// The category an activity is listed under. The data stores the value by member name or number; the code names no member.
	/// </summary>
	public enum ActivityCategory
	{
	}
}
