/*
 * Command type 1204 with an empty body, since both stream methods return os untouched, so the
 * receiver gets nothing beyond the type number.
 */
using LANRAREL.Common;
namespace LANRAREL {
public class RoomActionEnd : LANRAREL.Command {
	public const int COMMAND_TYPE = 1204;
	public RoomActionEnd():base(1204) {
	}

	public override object Clone() {
		RoomActionEnd g = new RoomActionEnd();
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
