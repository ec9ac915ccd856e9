/*
 * Notifies a reward as two ints, an item id and an item count, written and read in that order.
 */
namespace LANRAREL
{
using System.Net.Sockets;
using LANRAREL.Common;

public class ShopSendActivityRewardNotify : Command
{
	public const int COMMAND_TYPE = 2827;
	
	public int reward_itemid;
	public int reward_itemnum;

	public ShopSendActivityRewardNotify() : base(2827)
	{
		reward_itemid = 0;
		reward_itemnum = 0;
	}

	/// <summary>
	/// Clone is a field-by-field copy; both fields are ints, so nothing is shared between the copy
	/// and the original.
	/// </summary>
	public override object Clone()
	{
		ShopSendActivityRewardNotify g = new ShopSendActivityRewardNotify();
		g.reward_itemid = reward_itemid;
		g.reward_itemnum = reward_itemnum;
		return g;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(reward_itemid);
		os.marshal(reward_itemnum);
		return os;
	}

	public override OctetsStream unmarshal(OctetsStream os)
	{
		reward_itemid = os.unmarshal_int();
		reward_itemnum = os.unmarshal_int();
		return os;
	}
}

}
