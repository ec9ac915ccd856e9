/*
 * Carries retcode and two long role ids, then the actionid, actiontype and actionnum trio of type
 * 1202, under command type 1203. All fields are value types, so Clone copies every one directly.
 */
using LANRAREL.Common;
namespace LANRAREL {
public class RoomAction_Re : LANRAREL.Command {
	public const int COMMAND_TYPE = 1203;
	public int retcode;
	public long roleid;
	public long targetroleid;
	public int actionid;
	public sbyte actiontype;
	public int actionnum;
	public RoomAction_Re():base(1203) {
 		retcode = 0;
 		roleid = 0;
 		targetroleid = 0;
 		actionid = 0;
 		actiontype = 0;
 		actionnum = 0;
	}

	public override object Clone() {
		return new RoomAction_Re(){retcode = retcode, roleid = roleid, targetroleid = targetroleid, actionid = actionid, actiontype = actiontype, actionnum = actionnum};
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) {
		os.marshal(retcode);
		os.marshal(roleid);
		os.marshal(targetroleid);
		os.marshal(actionid);
		os.marshal(actiontype);
		os.marshal(actionnum);
		return os;
	}

	/// <summary>
	/// If roleid and targetroleid were read in swapped order, a sent roleid of 10 and targetroleid
	/// of 20 would arrive as 20 and 10, since both are longs.
	/// </summary>
	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) {
		retcode = os.unmarshal_int();
		roleid = os.unmarshal_long();
		targetroleid = os.unmarshal_long();
		actionid = os.unmarshal_int();
		actiontype = os.unmarshal_sbyte();
		actionnum = os.unmarshal_int();
		return os;
	}
}
}
