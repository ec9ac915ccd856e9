namespace Metadata
{
	/// <summary>
	/// The horn an interactive action blows; None for most. The data stores member names.
	/// </summary>
	public enum HornType
	{
		None = 0,
	}
}
