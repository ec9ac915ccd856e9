/*
 * Carries a single unsigned byte, the day number, as the whole body.
 */
namespace LANRAREL
{
using System.Net.Sockets;
using LANRAREL.Common;

public class SignUpObtainReward : Command
{
	public const int COMMAND_TYPE = 3605;
	
	/// <summary>
	/// As a byte it holds 0 through 255, so larger values cannot be sent.
	/// </summary>
	public byte day_number;

	public SignUpObtainReward() : base(3605)
	{
		day_number = 0;
	}

	public override object Clone()
	{
		SignUpObtainReward g = new SignUpObtainReward();
		g.day_number = day_number;
		return g;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(day_number);
		return os;
	}

	public override OctetsStream unmarshal(OctetsStream os)
	{
		day_number = os.unmarshal_byte();
		return os;
	}
}

}
