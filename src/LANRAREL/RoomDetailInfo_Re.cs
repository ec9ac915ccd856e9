/*
 * Carries seventeen fields under command type 1014: eleven ints, two Octets, two byte limits, and
 * RpcDataVector lists of RoomRoleInfo and RoomActionInfo, all marshalled and unmarshalled in one
 * shared order. Clone copies the value fields directly and stores the Clone results of the Octets
 * and the vectors. On read, scalars and Octets are assigned, while the two vectors are filled in
 * place through os.unmarshal.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;
namespace LANRAREL {
public class RoomDetailInfo_Re : LANRAREL.Command {
	public const int COMMAND_TYPE = 1014;
	public int retcode;
	public int roomid;
	public int roomtype;
	public Octets roomname;
	public int master;
	public int mode;
	public int music;
	public Octets musicex;
	public int roomscene;
	public int dancescene;
	public int status;
	/// <summary>
	/// Each limit is a byte, so it can only hold 0 to 255.
	/// </summary>
	public byte playerlimit;
	public byte lookerlimit;
	/// <summary>
	/// Filled in place by os.unmarshal, so reading relies on the constructor having created this
	/// vector and actionlist.
	/// </summary>
	public RpcDataVector<RoomRoleInfo> list;
	public RpcDataVector<RoomActionInfo> actionlist;
	public int stageid;
	public int arenaid;
	public RoomDetailInfo_Re():base(1014) {
 		retcode = 0;
 		roomid = 0;
 		roomtype = 0;
 		roomname = new Octets();
 		master = 0;
 		mode = 0;
 		music = 0;
 		musicex = new Octets();
 		roomscene = 0;
 		dancescene = 0;
 		status = 0;
 		playerlimit = 0;
 		lookerlimit = 0;
 		list = new RpcDataVector<RoomRoleInfo>();
 		actionlist = new RpcDataVector<RoomActionInfo>();
 		stageid = 0;
 		arenaid = 0;

	}

	public override object Clone() {
		return new RoomDetailInfo_Re(){retcode = retcode, roomid = roomid, roomtype = roomtype, roomname = (Octets)roomname.Clone(), master = master, mode = mode, music = music, musicex = (Octets)musicex.Clone(), roomscene = roomscene, dancescene = dancescene, status = status, playerlimit = playerlimit, lookerlimit = lookerlimit, list = (RpcDataVector<RoomRoleInfo>)list.Clone(), actionlist = (RpcDataVector<RoomActionInfo>)actionlist.Clone(), stageid = stageid, arenaid = arenaid};
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) {
		os.marshal(retcode);
		os.marshal(roomid);
		os.marshal(roomtype);
		os.marshal(roomname);
		os.marshal(master);
		os.marshal(mode);
		os.marshal(music);
		os.marshal(musicex);
		os.marshal(roomscene);
		os.marshal(dancescene);
		os.marshal(status);
		os.marshal(playerlimit);
		os.marshal(lookerlimit);
		os.marshal(list);
		os.marshal(actionlist);
		os.marshal(stageid);
		os.marshal(arenaid);
		return os;
	}

	/// <summary>
	/// The lists follow thirteen fixed fields, so misreading an earlier width (for example reading
	/// playerlimit as an int) would make both vectors, stageid and arenaid decode from the wrong
	/// position.
	/// </summary>
	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) {
		retcode = os.unmarshal_int();
		roomid = os.unmarshal_int();
		roomtype = os.unmarshal_int();
		roomname = os.unmarshal_Octets();
		master = os.unmarshal_int();
		mode = os.unmarshal_int();
		music = os.unmarshal_int();
		musicex = os.unmarshal_Octets();
		roomscene = os.unmarshal_int();
		dancescene = os.unmarshal_int();
		status = os.unmarshal_int();
		playerlimit = os.unmarshal_byte();
		lookerlimit = os.unmarshal_byte();
		os.unmarshal(list);
		os.unmarshal(actionlist);
		stageid = os.unmarshal_int();
		arenaid = os.unmarshal_int();
		return os;
	}
}
}
