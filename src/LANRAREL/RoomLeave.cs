/*
 * Carries a single int roomid under command type 1005: marshal writes it and unmarshal reads it
 * back, with no other fields involved.
 */
using LANRAREL.Common;
namespace LANRAREL {
public class RoomLeave : LANRAREL.Command {
	public const int COMMAND_TYPE = 1005;
	public int roomid;
	public RoomLeave():base(1005) {
 		roomid = 0;
	}

	public override object Clone() {
		return new RoomLeave(){roomid = roomid};
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) {
		os.marshal(roomid);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) {
		roomid = os.unmarshal_int();
		return os;
	}
}
}
