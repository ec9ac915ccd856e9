/*
 * An empty request of command type 1013 that sends no fields, and Clone returns a new instance
 * with nothing to copy.
 */
using LANRAREL.Common;
namespace LANRAREL {
public class RoomDetailInfo : LANRAREL.Command {
	public const int COMMAND_TYPE = 1013;
	public RoomDetailInfo():base(1013) {
	}

	public override object Clone() {
		RoomDetailInfo g = new RoomDetailInfo();
		return g;
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) {
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) {
		return os;
	}
}
}
