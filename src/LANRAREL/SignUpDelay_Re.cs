/*
 * Replies with an int return code ahead of the request's item id and byte count. All three are
 * written and read in the order retcode, item id, count.
 */
namespace LANRAREL
{
using System.Net.Sockets;
using LANRAREL.Common;

public class SignUpDelay_Re : Command
{
	public const int COMMAND_TYPE = 3604;
	
	public int retcode;
	public int signup_itemid;
	public byte number;

	public SignUpDelay_Re() : base(3604)
	{
		retcode = 0;
		signup_itemid = 0;
		number = 0;
	}

	public override object Clone()
	{
		SignUpDelay_Re g = new SignUpDelay_Re();
		g.retcode = retcode;
		g.signup_itemid = signup_itemid;
		g.number = number;
		return g;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(retcode);
		os.marshal(signup_itemid);
		os.marshal(number);
		return os;
	}

	/// <summary>
	/// The fields are read by position, so this order must stay identical to the order in marshal.
	/// </summary>
	public override OctetsStream unmarshal(OctetsStream os)
	{
		retcode = os.unmarshal_int();
		signup_itemid = os.unmarshal_int();
		number = os.unmarshal_byte();
		return os;
	}
}

}
