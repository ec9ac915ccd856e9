/*
 * Sends a single signed byte, the blood type, as the whole message body; marshal and unmarshal
 * each handle only that byte.
 */
namespace LANRAREL
{
using System.Net.Sockets;
using LANRAREL.Common;

public class SetPlayerBloodType : Command
{
	public const int COMMAND_TYPE = 2060;
	
	/// <summary>
	/// Kept as sbyte, so the read side must use unmarshal_sbyte to match.
	/// </summary>
	public sbyte blood_type;

	public SetPlayerBloodType() : base(2060)
	{
		blood_type = 0;
	}

	public override object Clone()
	{
		SetPlayerBloodType g = new SetPlayerBloodType();
		g.blood_type = blood_type;
		return g;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(blood_type);
		return os;
	}

	public override OctetsStream unmarshal(OctetsStream os)
	{
		blood_type = os.unmarshal_sbyte();
		return os;
	}
}

}
