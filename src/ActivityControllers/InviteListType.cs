namespace ActivityControllers
{
	/// <summary>
	/// What an invite list is opened for; the value indexes InviteString.configs and is sent with
	/// the role list request. Only type a lists online friends alone, and type d has no remote tab.
	/// </summary>
	public enum InviteListType
	{
		a,
		b,
		c,
		d
	}
}
