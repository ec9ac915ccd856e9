namespace Metadata
{
	/// <summary>
	/// The kind of arena a PVP event is held in. The data stores the value by member name or number; the code names no member.
	/// </summary>
	public enum AREA_TYPE
	{
	}
}
