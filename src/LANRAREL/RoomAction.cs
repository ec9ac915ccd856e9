/*
 * Sends a long targetroleid followed by actionid, actiontype and actionnum under command type
 * 1202. Marshal and unmarshal visit these four fields in one fixed order, which a peer must match
 * exactly.
 */
using LANRAREL.Common;
namespace LANRAREL {
public class RoomAction : LANRAREL.Command {
	public const int COMMAND_TYPE = 1202;
	public long targetroleid;
	public int actionid;
	/// <summary>
	/// This sbyte sits between two ints, so moving it in only one of marshal or unmarshal misreads
	/// every field after it.
	/// </summary>
	public sbyte actiontype;
	public int actionnum;
	public RoomAction():base(1202) {
 		targetroleid = 0;
 		actionid = 0;
 		actiontype = 0;
 		actionnum = 0;
	}

	public override object Clone() {
		return new RoomAction(){targetroleid = targetroleid, actionid = actionid, actiontype = actiontype, actionnum = actionnum};
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) {
		os.marshal(targetroleid);
		os.marshal(actionid);
		os.marshal(actiontype);
		os.marshal(actionnum);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) {
		targetroleid = os.unmarshal_long();
		actionid = os.unmarshal_int();
		actiontype = os.unmarshal_sbyte();
		actionnum = os.unmarshal_int();
		return os;
	}
}
}
