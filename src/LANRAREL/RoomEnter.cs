/*
 * Carries an int roomid and an Octets password under command type 1003. The password is replaced
 * by the unmarshal_Octets result on read and by its Clone result in Clone.
 */
using LANRAREL.Common;
namespace LANRAREL {
public class RoomEnter : LANRAREL.Command {
	public const int COMMAND_TYPE = 1003;
	public int roomid;
	public Octets password;
	public RoomEnter():base(1003) {
 		roomid = 0;
 		password = new Octets();
	}

	public override object Clone() {
		return new RoomEnter(){roomid = roomid, password = (Octets)password.Clone()};
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) {
		os.marshal(roomid);
		os.marshal(password);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) {
		roomid = os.unmarshal_int();
		password = os.unmarshal_Octets();
		return os;
	}
}
}
