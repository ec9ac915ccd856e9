/*
 * Carries one RoomRoleInfo under command type 1016. It is unmarshalled in place into the instance
 * the constructor created, and Clone stores its Clone result.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;
namespace LANRAREL {
public class RoomMember_Re : LANRAREL.Command {
	public const int COMMAND_TYPE = 1016;
	public RoomRoleInfo info;
	public RoomMember_Re():base(1016) {
 		info = new RoomRoleInfo();

	}

	public override object Clone() {
		return new RoomMember_Re(){info = (RoomRoleInfo)info.Clone()};
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) {
		os.marshal(info);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) {
		os.unmarshal(info);
		return os;
	}
}
}
