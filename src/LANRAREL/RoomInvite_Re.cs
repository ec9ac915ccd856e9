/*
 * Serves as protocol 1601, carrying an int retcode followed by inviter and invitee longs in that
 * order. marshal and unmarshal share this sequence, and Clone copies all three.
 */
using LANRAREL;
using LANRAREL.Common;
namespace LANRAREL
{
/** @class RoomInvite_Re
 */
public class RoomInvite_Re : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 1601;
	public int retcode;
	public long inviter;
	public long invitee;
	/// <summary>
	/// The first argument, 1601, matches PROTOCOL_TYPE and is one above RoomInvite's 1600.
	/// </summary>
	public RoomInvite_Re() : base(1601, 32, 1)
	{
		this.retcode = 0;
		this.inviter = 0L;
		this.invitee = 0L;
	}

	public override object Clone()
	{
		RoomInvite_Re instance = new RoomInvite_Re();
		instance.retcode = this.retcode;
		instance.inviter = this.inviter;
		instance.invitee = this.invitee;
		return instance;
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.retcode);
		os.marshal(this.inviter);
		os.marshal(this.invitee);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		this.retcode = os.unmarshal_int();
		this.inviter = os.unmarshal_long();
		this.invitee = os.unmarshal_long();
		return os;
	}
}
}
