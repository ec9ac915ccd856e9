namespace Metadata
{
	/// <summary>
	/// What a club title may do to the club; ClubString.manageOperationName is indexed by these values, and ClubConfig stores member names.
	/// </summary>
	public enum ClubManageOperation
	{
		ChangeName,
		ChangeTitleName,
		ManageApply,
		RecruitLocalServer,
		RecruitInterServer,
		Invite,
		Dismiss,
		Leave,
	}
}
