namespace Metadata
{
	/// <summary>
	/// A member's title in a club, ranked from Master down; 0 is no title. The server sends the numbers, and ClubString.defaultTitles and titlePowerDesc are indexed by them.
	/// </summary>
	public enum ClubTitle
	{
		None = 0,
		Master = 1,
		Minister = 2,
		Member = 3,
	}
}
