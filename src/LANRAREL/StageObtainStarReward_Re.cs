/*
 * Replies with an int return code ahead of the request's byte star type and int star count.
 */
namespace LANRAREL
{
using System.Net.Sockets;
using LANRAREL.Common;

public class StageObtainStarReward_Re : Command
{
	public const int COMMAND_TYPE = 3515;
	
	public int retcode;
	public byte star_type;
	public int reward_star_num;

	public StageObtainStarReward_Re() : base(3515)
	{
		retcode = 0;
		star_type = 0;
		reward_star_num = 0;
	}

	public override object Clone()
	{
		StageObtainStarReward_Re g = new StageObtainStarReward_Re();
		g.retcode = retcode;
		g.star_type = star_type;
		g.reward_star_num = reward_star_num;
		return g;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(retcode);
		os.marshal(star_type);
		os.marshal(reward_star_num);
		return os;
	}

	/// <summary>
	/// Reads int, byte, int. Because a single byte sits between the two ints, any width mismatch
	/// shifts reward_star_num.
	/// </summary>
	public override OctetsStream unmarshal(OctetsStream os)
	{
		retcode = os.unmarshal_int();
		star_type = os.unmarshal_byte();
		reward_star_num = os.unmarshal_int();
		return os;
	}
}

}
