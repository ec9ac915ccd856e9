/*
 * Carries retcode, hallid, roomid, roomtype, roommode, roomscene, itemid and stageid under command
 * type 1002, all eight as ints, so every field goes through the same int overload.
 */
using LANRAREL.Common;
namespace LANRAREL {
public class RoomCreate_Re : LANRAREL.Command {
	public const int COMMAND_TYPE = 1002;
	public int retcode;
	public int hallid;
	/// <summary>
	/// Because roomid sits between hallid and roomtype, this layout is not RoomCreate's fields
	/// behind a retcode prefix, and after retcode the order differs from the third field on.
	/// </summary>
	public int roomid;
	public int roomtype;
	public int roommode;
	public int roomscene;
	public int itemid;
	public int stageid;
	public RoomCreate_Re():base(1002) {
 		retcode = 0;
 		hallid = 0;
 		roomid = 0;
 		roomtype = 0;
 		roommode = 0;
 		roomscene = 0;
 		itemid = 0;
 		stageid = 0;
	}

	public override object Clone() {
		return new RoomCreate_Re(){retcode = retcode, hallid = hallid, roomid = roomid, roomtype = roomtype, roommode = roommode, roomscene = roomscene, itemid = itemid, stageid = stageid};
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) {
		os.marshal(retcode);
		os.marshal(hallid);
		os.marshal(roomid);
		os.marshal(roomtype);
		os.marshal(roommode);
		os.marshal(roomscene);
		os.marshal(itemid);
		os.marshal(stageid);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) {
		retcode = os.unmarshal_int();
		hallid = os.unmarshal_int();
		roomid = os.unmarshal_int();
		roomtype = os.unmarshal_int();
		roommode = os.unmarshal_int();
		roomscene = os.unmarshal_int();
		itemid = os.unmarshal_int();
		stageid = os.unmarshal_int();
		return os;
	}
}
}
