/*
 * Replies to the blood type request with an int return code followed by the signed blood type
 * byte.
 */
namespace LANRAREL
{
using System.Net.Sockets;
using LANRAREL.Common;

public class SetPlayerBloodType_Re : Command
{
	public const int COMMAND_TYPE = 2061;
	
	public int retcode;
	public sbyte blood_type;

	public SetPlayerBloodType_Re() : base(2061)
	{
		retcode = 0;
		blood_type = 0;
	}

	public override object Clone()
	{
		SetPlayerBloodType_Re g = new SetPlayerBloodType_Re();
		g.retcode = retcode;
		g.blood_type = blood_type;
		return g;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(retcode);
		os.marshal(blood_type);
		return os;
	}

	/// <summary>
	/// The int is read before the sbyte because marshal writes them in that order.
	/// </summary>
	public override OctetsStream unmarshal(OctetsStream os)
	{
		retcode = os.unmarshal_int();
		blood_type = os.unmarshal_sbyte();
		return os;
	}
}

}
