namespace Metadata
{
	/// <summary>
	/// The group a note is drawn as; 0 is the plain note. The data stores member names.
	/// </summary>
	public enum DynamicNoteGroup
	{
		Star = 1,
		StarGolden = 2,
	}
}
