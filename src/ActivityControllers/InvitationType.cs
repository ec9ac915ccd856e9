namespace ActivityControllers
{
	/// <summary>
	/// The kinds of invitation carried by InvationPost, InvationRequest and InvationAck (itype).
	/// a asks to become lovers, b asks the lover to break up, c breaks up without consent and f
	/// proposes marriage.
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
