namespace Metadata
{
	/// <summary>
	/// An entry of the menu shown on another player. The data stores member names.
	/// </summary>
	public enum PlayerMenuVisible
	{
		Detail,
		ChatWith,
		Attention,
		Lover,
		FindTA,
		RideTogather,
		DelPlayer,
		Demise,
		MakeClubMaster,
		MakeClubMinister,
		MakeClubMember,
		ExpelMember,
		ClubInvite,
		ClubRecommend,
	}
}
