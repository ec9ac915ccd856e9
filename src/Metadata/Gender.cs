namespace Metadata
{
	/// <summary>
	/// A character's gender; Both marks what either gender may use. The data stores member names; the server sends 0 for male and 1 for female.
	/// </summary>
	public enum Gender
	{
		Male = 0,
		Female = 1,
		Both = 2,
	}
}
