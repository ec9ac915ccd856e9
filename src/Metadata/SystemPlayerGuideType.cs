namespace Metadata
{
	/// <summary>
	/// The bit a system guide sets in the guide mask once it completes (PlayerGuideManager). The data stores the value by member name or number; the code names no member.
	/// </summary>
	public enum SystemPlayerGuideType
	{
	}
}
