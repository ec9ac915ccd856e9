/*
 * Sends one int only_waitingroom under command type 1017, and because it is an int rather than a
 * bool, any value the sender sets reaches the receiver unchanged.
 */
using LANRAREL.Common;
namespace LANRAREL {
public class RoomList : LANRAREL.Command {
	public const int COMMAND_TYPE = 1017;
	public int only_waitingroom;
	public RoomList():base(1017) {
 		only_waitingroom = 0;
	}

	public override object Clone() {
		return new RoomList(){only_waitingroom = only_waitingroom};
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) {
		os.marshal(only_waitingroom);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) {
		only_waitingroom = os.unmarshal_int();
		return os;
	}
}
}
