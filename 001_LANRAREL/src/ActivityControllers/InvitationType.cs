namespace ActivityControllers
{
	/// <summary>
	/// The kinds of invitation carried by InvationPost, InvationRequest and InvationAck (itype).
	/// a is the lover request, b the marriage proposal, c the breakup and f the wedding invitation.
	/// </summary>
	public enum InvitationType
	{
		a,
		b,
		c,
		d,
		e,
		f
	}

	/// <summary>
	/// The answer sent back in InvationAck.
	/// </summary>
	public enum InvitationAckType
	{
		Accept,
		Refuse
	}
}
