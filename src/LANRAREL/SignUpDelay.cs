/*
 * Carries an int item id followed by a one-byte count, so the count is limited to 0 through 255.
 */
namespace LANRAREL
{
using System.Net.Sockets;
using LANRAREL.Common;

public class SignUpDelay : Command
{
	public const int COMMAND_TYPE = 3603;
	
	public int signup_itemid;
	/// <summary>
	/// An unsigned byte on the wire, so a count above 255 cannot be represented.
	/// </summary>
	public byte number;

	public SignUpDelay() : base(3603)
	{
		signup_itemid = 0;
		number = 0;
	}

	public override object Clone()
	{
		SignUpDelay g = new SignUpDelay();
		g.signup_itemid = signup_itemid;
		g.number = number;
		return g;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(signup_itemid);
		os.marshal(number);
		return os;
	}

	public override OctetsStream unmarshal(OctetsStream os)
	{
		signup_itemid = os.unmarshal_int();
		number = os.unmarshal_byte();
		return os;
	}
}

}
