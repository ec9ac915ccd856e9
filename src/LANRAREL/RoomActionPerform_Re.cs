/*
 * Carries retcode, end_action, the inviter and invitee role ids, actionid, actiontype and
 * popularity_added under command type 1211, written and read in exactly that sequence.
 */
using LANRAREL.Common;
namespace LANRAREL {
public class RoomActionPerform_Re : LANRAREL.Command {
	public const int COMMAND_TYPE = 1211;
	public int retcode;
	public sbyte end_action;
	public long inviterroleid;
	public long inviteeroleid;
	public int actionid;
	public sbyte actiontype;
	/// <summary>
	/// An int, so a received value may be negative, and nothing in this class limits its range.
	/// </summary>
	public int popularity_added;
	public RoomActionPerform_Re():base(1211) {
 		retcode = 0;
 		end_action = 0;
 		inviterroleid = 0;
 		inviteeroleid = 0;
 		actionid = 0;
 		actiontype = 0;
 		popularity_added = 0;
	}

	public override object Clone() {
		return new RoomActionPerform_Re(){retcode = retcode, end_action = end_action, inviterroleid = inviterroleid, inviteeroleid = inviteeroleid, actionid = actionid, actiontype = actiontype, popularity_added = popularity_added};
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) {
		os.marshal(retcode);
		os.marshal(end_action);
		os.marshal(inviterroleid);
		os.marshal(inviteeroleid);
		os.marshal(actionid);
		os.marshal(actiontype);
		os.marshal(popularity_added);
		return os;
	}

	/// <summary>
	/// The two long ids sit next to each other, so reading inviteeroleid before inviterroleid would
	/// silently swap them: an inviter of 10 and an invitee of 20 would arrive as 20 and 10, since
	/// the layout carries no names.
	/// </summary>
	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) {
		retcode = os.unmarshal_int();
		end_action = os.unmarshal_sbyte();
		inviterroleid = os.unmarshal_long();
		inviteeroleid = os.unmarshal_long();
		actionid = os.unmarshal_int();
		actiontype = os.unmarshal_sbyte();
		popularity_added = os.unmarshal_int();
		return os;
	}
}
}
