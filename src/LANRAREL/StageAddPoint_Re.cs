/*
 * Replies with an int return code ahead of the request's item id and byte count.
 */
namespace LANRAREL
{
using System.Net.Sockets;
using LANRAREL.Common;

public class StageAddPoint_Re : Command
{
	public const int COMMAND_TYPE = 3522;
	
	public int retcode;
	public int itemid;
	public byte number;

	public StageAddPoint_Re() : base(3522)
	{
		retcode = 0;
		itemid = 0;
		number = 0;
	}

	public override object Clone()
	{
		StageAddPoint_Re g = new StageAddPoint_Re();
		g.retcode = retcode;
		g.itemid = itemid;
		g.number = number;
		return g;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(retcode);
		os.marshal(itemid);
		os.marshal(number);
		return os;
	}

	/// <summary>
	/// The order retcode, itemid, number mirrors marshal. The trailing field is read with
	/// unmarshal_byte to match its byte type.
	/// </summary>
	public override OctetsStream unmarshal(OctetsStream os)
	{
		retcode = os.unmarshal_int();
		itemid = os.unmarshal_int();
		number = os.unmarshal_byte();
		return os;
	}
}

}
