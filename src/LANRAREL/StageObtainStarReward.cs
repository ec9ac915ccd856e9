/*
 * Carries a byte star type followed by an int star count.
 */
namespace LANRAREL
{
using System.Net.Sockets;
using LANRAREL.Common;

public class StageObtainStarReward : Command
{
	public const int COMMAND_TYPE = 3514;
	
	/// <summary>
	/// An unsigned byte, so its values run from 0 through 255.
	/// </summary>
	public byte star_type;
	public int reward_star_num;

	public StageObtainStarReward() : base(3514)
	{
		star_type = 0;
		reward_star_num = 0;
	}

	public override object Clone()
	{
		StageObtainStarReward g = new StageObtainStarReward();
		g.star_type = star_type;
		g.reward_star_num = reward_star_num;
		return g;
	}

	/// <summary>
	/// The byte goes before the int; unmarshal reads with unmarshal_byte and then unmarshal_int in
	/// that same order.
	/// </summary>
	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(star_type);
		os.marshal(reward_star_num);
		return os;
	}

	public override OctetsStream unmarshal(OctetsStream os)
	{
		star_type = os.unmarshal_byte();
		reward_star_num = os.unmarshal_int();
		return os;
	}
}

}
