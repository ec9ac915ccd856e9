/*
 * Replies with an int return code followed by an int reward item id, both read back in the order
 * written.
 */
namespace LANRAREL
{
using System.Net.Sockets;
using LANRAREL.Common;

public class SignUp_Re : Command
{
	public const int COMMAND_TYPE = 3602;
	
	public int retcode;
	public int reward_itemid;

	public SignUp_Re() : base(3602)
	{
		retcode = 0;
		reward_itemid = 0;
	}

	/// <summary>
	/// Both fields are ints, so assigning them copies the values fully.
	/// </summary>
	public override object Clone()
	{
		SignUp_Re g = new SignUp_Re();
		g.retcode = retcode;
		g.reward_itemid = reward_itemid;
		return g;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(retcode);
		os.marshal(reward_itemid);
		return os;
	}

	public override OctetsStream unmarshal(OctetsStream os)
	{
		retcode = os.unmarshal_int();
		reward_itemid = os.unmarshal_int();
		return os;
	}
}

}
