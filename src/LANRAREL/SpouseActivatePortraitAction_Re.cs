/*
 * Replies with an int return code and an int action id, marshalled in that order.
 */
namespace LANRAREL
{
using System.Net.Sockets;
using LANRAREL.Common;

public class SpouseActivatePortraitAction_Re : Command
{
	public const int COMMAND_TYPE = 3104;
	
	public int retcode;
	public int actionid;

	public SpouseActivatePortraitAction_Re() : base(3104)
	{
		retcode = 0;
		actionid = 0;
	}

	public override object Clone()
	{
		SpouseActivatePortraitAction_Re g = new SpouseActivatePortraitAction_Re();
		g.retcode = retcode;
		g.actionid = actionid;
		return g;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(retcode);
		os.marshal(actionid);
		return os;
	}

	/// <summary>
	/// Overwrites both fields in place, in marshal's order, and returns the stream it was given.
	/// </summary>
	public override OctetsStream unmarshal(OctetsStream os)
	{
		retcode = os.unmarshal_int();
		actionid = os.unmarshal_int();
		return os;
	}
}

}
