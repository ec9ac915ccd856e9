namespace Metadata
{
	/// <summary>
	/// The kind of star a horoscope entry gives or costs. The data stores the value by member name or number; the code names no member.
	/// </summary>
	public enum StarType
	{
	}
}
