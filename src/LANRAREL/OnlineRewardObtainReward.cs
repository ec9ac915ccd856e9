/*
 * Claim command carrying only a status sbyte, written and read with the sbyte overloads. A fresh
 * instance carries 0, the "start" state in the field note.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	/**
	 * @class OnlineRewardObtainReward
	 * @desc 玩家在线领奖的协议发来,准备领取奖励
	 *
	 */
	public class OnlineRewardObtainReward : Command
	{
		public const int COMMAND_TYPE = 3801;

		public sbyte status; //< 领取状态标志. 0-开始. 1-领取完毕

		public OnlineRewardObtainReward()
			: base(3801)
		{
			status = 0;
		}

		public override object Clone()
		{
			return new OnlineRewardObtainReward
				{
					status = status,
				};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(status);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			status = os.unmarshal_sbyte();
			return os;
		}
	}
}
