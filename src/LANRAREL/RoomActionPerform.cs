/*
 * Sends a single sbyte end_action under command type 1210, and the type 1211 reply carries a field
 * of the same name and type right after its retcode.
 */
using LANRAREL.Common;
namespace LANRAREL {
public class RoomActionPerform : LANRAREL.Command {
	public const int COMMAND_TYPE = 1210;
	public sbyte end_action;
	public RoomActionPerform():base(1210) {
 		end_action = 0;
	}

	public override object Clone() {
		return new RoomActionPerform(){end_action = end_action};
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) {
		os.marshal(end_action);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) {
		end_action = os.unmarshal_sbyte();
		return os;
	}
}
}
