/*
 * Carries inviterroleid, actionid, actiontype and actionnum under command type 1206, the same
 * types and order as type 1202 but with the first long named for the inviter.
 */
using LANRAREL.Common;
namespace LANRAREL {
public class RoomActionRequest : LANRAREL.Command {
	public const int COMMAND_TYPE = 1206;
	public long inviterroleid;
	public int actionid;
	public sbyte actiontype;
	public int actionnum;
	public RoomActionRequest():base(1206) {
 		inviterroleid = 0;
 		actionid = 0;
 		actiontype = 0;
 		actionnum = 0;
	}

	public override object Clone() {
		return new RoomActionRequest(){inviterroleid = inviterroleid, actionid = actionid, actiontype = actiontype, actionnum = actionnum};
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) {
		os.marshal(inviterroleid);
		os.marshal(actionid);
		os.marshal(actiontype);
		os.marshal(actionnum);
		return os;
	}

	/// <summary>
	/// The reads must mirror marshal exactly (long, int, sbyte, int), because a width mismatch
	/// anywhere moves the read position for everything after it.
	/// </summary>
	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) {
		inviterroleid = os.unmarshal_long();
		actionid = os.unmarshal_int();
		actiontype = os.unmarshal_sbyte();
		actionnum = os.unmarshal_int();
		return os;
	}
}
}
