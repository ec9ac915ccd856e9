/*
 * Sends an sbyte ack ahead of the same inviterroleid, actionid, actiontype and actionnum layout
 * used by command type 1206, here under type 1207.
 */
using LANRAREL.Common;
namespace LANRAREL {
public class RoomActionAck : LANRAREL.Command {
	public const int COMMAND_TYPE = 1207;
	/// <summary>
	/// A signed byte holding -128 to 127, and the first value read, so a sender that omits it
	/// shifts inviterroleid and every field after it.
	/// </summary>
	public sbyte ack;
	public long inviterroleid;
	public int actionid;
	public sbyte actiontype;
	public int actionnum;
	public RoomActionAck():base(1207) {
 		ack = 0;
 		inviterroleid = 0;
 		actionid = 0;
 		actiontype = 0;
 		actionnum = 0;
	}

	public override object Clone() {
		return new RoomActionAck(){ack = ack, inviterroleid = inviterroleid, actionid = actionid, actiontype = actiontype, actionnum = actionnum};
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) {
		os.marshal(ack);
		os.marshal(inviterroleid);
		os.marshal(actionid);
		os.marshal(actiontype);
		os.marshal(actionnum);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) {
		ack = os.unmarshal_sbyte();
		inviterroleid = os.unmarshal_long();
		actionid = os.unmarshal_int();
		actiontype = os.unmarshal_sbyte();
		actionnum = os.unmarshal_int();
		return os;
	}
}
}
