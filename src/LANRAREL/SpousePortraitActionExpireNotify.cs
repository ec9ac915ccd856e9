/*
 * Carries one int action id as its whole body.
 */
namespace LANRAREL
{
using System.Net.Sockets;
using LANRAREL.Common;

public class SpousePortraitActionExpireNotify : Command
{
	public const int COMMAND_TYPE = 3105;

	/// <summary>
	/// Written by marshal and read by unmarshal as a single int; zero is only the constructor
	/// default.
	/// </summary>
	public int action_id;

	public SpousePortraitActionExpireNotify() : base(3105)
	{
		action_id = 0;
	}

	public override object Clone()
	{
		SpousePortraitActionExpireNotify g = new SpousePortraitActionExpireNotify();
		g.action_id = action_id;
		return g;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(action_id);
		return os;
	}

	public override OctetsStream unmarshal(OctetsStream os)
	{
		action_id = os.unmarshal_int();
		return os;
	}
}

}
