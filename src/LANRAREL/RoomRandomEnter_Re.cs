/*
 * Carries a reply with three ints: a return code, a hall id and a room id. marshal writes them in
 * that order and unmarshal reads them back in the same order.
 */
namespace LANRAREL
{
using System.Net.Sockets;
using LANRAREL.Common;

public class RoomRandomEnter_Re : Command
{
	public const int COMMAND_TYPE = 1201;
	
	public int retcode;
	public int hallid;
	public int roomid;

	public RoomRandomEnter_Re() : base(1201)
	{
		retcode = 0;
		hallid = 0;
		roomid = 0;
	}

	public override object Clone()
	{
		RoomRandomEnter_Re g = new RoomRandomEnter_Re();
		g.retcode = retcode;
		g.hallid = hallid;
		g.roomid = roomid;
		return g;
	}

	/// <summary>
	/// The field order here is the wire layout, so unmarshal must read the same sequence.
	/// </summary>
	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(retcode);
		os.marshal(hallid);
		os.marshal(roomid);
		return os;
	}

	public override OctetsStream unmarshal(OctetsStream os)
	{
		retcode = os.unmarshal_int();
		hallid = os.unmarshal_int();
		roomid = os.unmarshal_int();
		return os;
	}
}
}
