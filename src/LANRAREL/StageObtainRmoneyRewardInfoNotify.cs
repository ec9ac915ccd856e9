/*
 * Carries one 64-bit value, stage_reward_obtain_mask, as its whole body.
 */
namespace LANRAREL
{
using System.Net.Sockets;
using LANRAREL.Common;

public class StageObtainRmoneyRewardInfoNotify : Command
{
	public const int COMMAND_TYPE = 3525;
	
	/// <summary>
	/// Stored and sent as a long; the class neither sets nor tests bits in it, only copies it.
	/// </summary>
	public long stage_reward_obtain_mask;

	public StageObtainRmoneyRewardInfoNotify() : base(3525)
	{
		stage_reward_obtain_mask = 0;
	}

	public override object Clone()
	{
		StageObtainRmoneyRewardInfoNotify g = new StageObtainRmoneyRewardInfoNotify();
		g.stage_reward_obtain_mask = stage_reward_obtain_mask;
		return g;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(stage_reward_obtain_mask);
		return os;
	}

	public override OctetsStream unmarshal(OctetsStream os)
	{
		stage_reward_obtain_mask = os.unmarshal_long();
		return os;
	}
}

}
