/*
 * Sends a single long roleid under command type 1015, and the type 1016 reply answers with a
 * RoomRoleInfo, the same element type as the list in type 1014.
 */
using LANRAREL.Common;
namespace LANRAREL {
public class RoomMember : LANRAREL.Command {
	public const int COMMAND_TYPE = 1015;
	public long roleid;
	public RoomMember():base(1015) {
 		roleid = 0;
	}

	public override object Clone() {
		return new RoomMember(){roleid = roleid};
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) {
		os.marshal(roleid);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) {
		roleid = os.unmarshal_long();
		return os;
	}
}
}
