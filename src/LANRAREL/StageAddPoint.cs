/*
 * Carries an int item id and a byte count, in that order.
 */
namespace LANRAREL
{
using System.Net.Sockets;
using LANRAREL.Common;

public class StageAddPoint : Command
{
	public const int COMMAND_TYPE = 3521;
	
	public int itemid;
	/// <summary>
	/// One unsigned byte, so its values run from 0 to 255.
	/// </summary>
	public byte number;

	public StageAddPoint() : base(3521)
	{
		itemid = 0;
		number = 0;
	}

	public override object Clone()
	{
		StageAddPoint g = new StageAddPoint();
		g.itemid = itemid;
		g.number = number;
		return g;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(itemid);
		os.marshal(number);
		return os;
	}

	public override OctetsStream unmarshal(OctetsStream os)
	{
		itemid = os.unmarshal_int();
		number = os.unmarshal_byte();
		return os;
	}
}

}
