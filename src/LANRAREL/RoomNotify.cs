/*
 * Carries an int oper, an int roomid, a long roleid, a long para1 and an Octets para2 under
 * command type 1019, marshalled and read in that order.
 */
using LANRAREL.Common;
namespace LANRAREL {
public class RoomNotify : LANRAREL.Command {
	public const int COMMAND_TYPE = 1019;
	public int oper;
	public int roomid;
	public long roleid;
	/// <summary>
	/// Both para fields are always sent whatever oper holds, and nothing in this class checks them
	/// against it.
	/// </summary>
	public long para1;
	public Octets para2;
	public RoomNotify():base(1019) {
 		oper = 0;
 		roomid = 0;
 		roleid = 0;
 		para1 = 0;
 		para2 = new Octets();
	}

	public override object Clone() {
		return new RoomNotify(){oper = oper, roomid = roomid, roleid = roleid, para1 = para1, para2 = (Octets)para2.Clone()};
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) {
		os.marshal(oper);
		os.marshal(roomid);
		os.marshal(roleid);
		os.marshal(para1);
		os.marshal(para2);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) {
		oper = os.unmarshal_int();
		roomid = os.unmarshal_int();
		roleid = os.unmarshal_long();
		para1 = os.unmarshal_long();
		para2 = os.unmarshal_Octets();
		return os;
	}
}
}
