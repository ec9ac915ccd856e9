/*
 * Serves as protocol 1600, carrying two long ids, inviter then invitee. marshal and unmarshal use
 * that order, and Clone copies both.
 */
using LANRAREL;
using LANRAREL.Common;
namespace LANRAREL
{
/** @class RoomInvite
 */
public class RoomInvite : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 1600;
	public long inviter;
	public long invitee;
	/// <summary>
	/// The first argument, 1600, matches PROTOCOL_TYPE. RoomInvite_Re uses 1601.
	/// </summary>
	public RoomInvite() : base(1600, 512, 1)
	{
		this.inviter = 0L;
		this.invitee = 0L;
	}

	public override object Clone()
	{
		RoomInvite instance = new RoomInvite();
		instance.inviter = this.inviter;
		instance.invitee = this.invitee;
		return instance;
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.inviter);
		os.marshal(this.invitee);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		this.inviter = os.unmarshal_long();
		this.invitee = os.unmarshal_long();
		return os;
	}
}
}
