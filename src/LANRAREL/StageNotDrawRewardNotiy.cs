/*
 * Carries one int, not_draw_reward, as its whole body, written and read by position.
 */
namespace LANRAREL
{
using System.Net.Sockets;
using LANRAREL.Common;

public class StageNotDrawRewardNotiy : Command
{
	public const int COMMAND_TYPE = 3520;
	
	/// <summary>
	/// A plain int with zero as the constructor default; the class places no range on it.
	/// </summary>
	public int not_draw_reward;

	public StageNotDrawRewardNotiy() : base(3520)
	{
		not_draw_reward = 0;
	}

	public override object Clone()
	{
		StageNotDrawRewardNotiy g = new StageNotDrawRewardNotiy();
		g.not_draw_reward = not_draw_reward;
		return g;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(not_draw_reward);
		return os;
	}

	public override OctetsStream unmarshal(OctetsStream os)
	{
		not_draw_reward = os.unmarshal_int();
		return os;
	}
}

}
