/*
 * Replies with an int return code followed by an int reward item.
 */
namespace LANRAREL
{
using System.Net.Sockets;
using LANRAREL.Common;

public class StageObtainNotDrawReward_Re : Command
{
	public const int COMMAND_TYPE = 3519;
	
	public int retcode;
	public int reward_item;

	public StageObtainNotDrawReward_Re() : base(3519)
	{
		retcode = 0;
		reward_item = 0;
	}

	/// <summary>
	/// Both fields are ints, so plain assignment makes a complete copy.
	/// </summary>
	public override object Clone()
	{
		StageObtainNotDrawReward_Re g = new StageObtainNotDrawReward_Re();
		g.retcode = retcode;
		g.reward_item = reward_item;
		return g;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(retcode);
		os.marshal(reward_item);
		return os;
	}

	/// <summary>
	/// Reads retcode, then reward_item, mirroring marshal.
	/// </summary>
	public override OctetsStream unmarshal(OctetsStream os)
	{
		retcode = os.unmarshal_int();
		reward_item = os.unmarshal_int();
		return os;
	}
}

}
