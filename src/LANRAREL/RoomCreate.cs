/*
 * Carries hallid, roomtype, roommode, roomscene, an Octets roompassword, itemid and stageid under
 * command type 1001. The type 1002 reply returns the same ints plus a roomid, but no password.
 */
using LANRAREL.Common;
namespace LANRAREL {
public class RoomCreate : LANRAREL.Command {
	public const int COMMAND_TYPE = 1001;
	public int hallid;
	public int roomtype;
	public int roommode;
	public int roomscene;
	/// <summary>
	/// An Octets rather than a string, and Clone and unmarshal each assign a new reference, from
	/// Clone or from unmarshal_Octets, instead of writing into the existing one.
	/// </summary>
	public Octets roompassword;
	public int itemid;
	public int stageid;
	public RoomCreate():base(1001) {
 		hallid = 0;
 		roomtype = 0;
 		roommode = 0;
 		roomscene = 0;
 		roompassword = new Octets();
 		itemid = 0;
 		stageid = 0;
	}

	public override object Clone() {
		return new RoomCreate(){hallid = hallid, roomtype = roomtype, roommode = roommode, roomscene = roomscene, roompassword = (Octets)roompassword.Clone(), itemid = itemid, stageid = stageid};
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) {
		os.marshal(hallid);
		os.marshal(roomtype);
		os.marshal(roommode);
		os.marshal(roomscene);
		os.marshal(roompassword);
		os.marshal(itemid);
		os.marshal(stageid);
		return os;
	}

	/// <summary>
	/// Order matters even between ints of the same type: if itemid 7 and stageid 9 were read in
	/// swapped order, the receiver would see itemid 9 and stageid 7.
	/// </summary>
	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) {
		hallid = os.unmarshal_int();
		roomtype = os.unmarshal_int();
		roommode = os.unmarshal_int();
		roomscene = os.unmarshal_int();
		roompassword = os.unmarshal_Octets();
		itemid = os.unmarshal_int();
		stageid = os.unmarshal_int();
		return os;
	}
}
}
