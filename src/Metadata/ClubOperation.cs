namespace Metadata
{
	/// <summary>
	/// What a club title may do to another member; ClubString.targetOperationName is indexed by these values, and ClubConfig stores member names.
	/// </summary>
	public enum ClubOperation
	{
		Invite,
		Recommend,
		SetMaster,
		SetMinister,
		SetMember,
		Fire,
	}
}
