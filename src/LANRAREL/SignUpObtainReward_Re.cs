/*
 * Replies with an int return code followed by the day number byte from the request.
 */
namespace LANRAREL
{
using System.Net.Sockets;
using LANRAREL.Common;

public class SignUpObtainReward_Re : Command
{
	public const int COMMAND_TYPE = 3606;
	
	public int retcode;
	public byte day_number;

	public SignUpObtainReward_Re() : base(3606)
	{
		retcode = 0;
		day_number = 0;
	}

	public override object Clone()
	{
		SignUpObtainReward_Re g = new SignUpObtainReward_Re();
		g.retcode = retcode;
		g.day_number = day_number;
		return g;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(retcode);
		os.marshal(day_number);
		return os;
	}

	/// <summary>
	/// The return code is read first, then the byte, matching marshal; swapping them would read
	/// part of the int as the day number.
	/// </summary>
	public override OctetsStream unmarshal(OctetsStream os)
	{
		retcode = os.unmarshal_int();
		day_number = os.unmarshal_byte();
		return os;
	}
}

}
