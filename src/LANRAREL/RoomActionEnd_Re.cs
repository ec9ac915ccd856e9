/*
 * Carries retcode, an sbyte is_normal and two long role ids, roleid then targetroleid, under
 * command type 1205, all copied by value in Clone.
 */
using LANRAREL.Common;
namespace LANRAREL {
public class RoomActionEnd_Re : LANRAREL.Command {
	public const int COMMAND_TYPE = 1205;
	public int retcode;
	/// <summary>
	/// Held as an sbyte rather than a bool, so any of its 256 values survives the round trip, not
	/// just 0 and 1.
	/// </summary>
	public sbyte is_normal;
	public long roleid;
	public long targetroleid;
	public RoomActionEnd_Re():base(1205) {
 		retcode = 0;
 		is_normal = 0;
 		roleid = 0;
 		targetroleid = 0;
	}

	public override object Clone() {
		return new RoomActionEnd_Re(){retcode = retcode, is_normal = is_normal, roleid = roleid, targetroleid = targetroleid};
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) {
		os.marshal(retcode);
		os.marshal(is_normal);
		os.marshal(roleid);
		os.marshal(targetroleid);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) {
		retcode = os.unmarshal_int();
		is_normal = os.unmarshal_sbyte();
		roleid = os.unmarshal_long();
		targetroleid = os.unmarshal_long();
		return os;
	}
}
}
