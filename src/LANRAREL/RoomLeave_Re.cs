/*
 * Carries an int retcode, a long roleid and an int roomid under command type 1006, and since
 * roleid sits between the two ints, its long width decides where roomid is read.
 */
using LANRAREL.Common;
namespace LANRAREL {
public class RoomLeave_Re : LANRAREL.Command {
	public const int COMMAND_TYPE = 1006;
	public int retcode;
	public long roleid;
	public int roomid;
	public RoomLeave_Re():base(1006) {
 		retcode = 0;
 		roleid = 0;
 		roomid = 0;
	}

	public override object Clone() {
		return new RoomLeave_Re(){retcode = retcode, roleid = roleid, roomid = roomid};
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) {
		os.marshal(retcode);
		os.marshal(roleid);
		os.marshal(roomid);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) {
		retcode = os.unmarshal_int();
		roleid = os.unmarshal_long();
		roomid = os.unmarshal_int();
		return os;
	}
}
}
