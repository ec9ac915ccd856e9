/*
 * Carries retcode, hallid and roomid, all ints, under command type 1004, including a hallid that
 * the type 1003 request does not send.
 */
using LANRAREL.Common;
namespace LANRAREL {
public class RoomEnter_Re : LANRAREL.Command {
	public const int COMMAND_TYPE = 1004;
	public int retcode;
	public int hallid;
	public int roomid;
	public RoomEnter_Re():base(1004) {
 		retcode = 0;
 		hallid = 0;
 		roomid = 0;
	}

	public override object Clone() {
		return new RoomEnter_Re(){retcode = retcode, hallid = hallid, roomid = roomid};
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) {
		os.marshal(retcode);
		os.marshal(hallid);
		os.marshal(roomid);
		return os;
	}

	/// <summary>
	/// All three values are ints, so on the wire only their position tells them apart.
	/// </summary>
	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) {
		retcode = os.unmarshal_int();
		hallid = os.unmarshal_int();
		roomid = os.unmarshal_int();
		return os;
	}
}
}
