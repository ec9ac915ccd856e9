/*
 * Reply to a claim with four fields: int retcode, sbyte status, sbyte next_status and int
 * count_down_time. marshal writes them in that order, and unmarshal reads them back with matching
 * widths, so the two sbytes sit between the two ints. All four start at 0 in the constructor.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	/**
	 * @class OnlineRewardObtainReward_Re
	 * @desc 服务器发给玩家领取状态的协议. 在线领奖的协议
	 *
	 */
	public class OnlineRewardObtainReward_Re : Command
	{
		public const int COMMAND_TYPE = 3802;

		public int retcode;
		public sbyte status; //返回奖励的领取状态. 0-可以领取. 1-开始领取. 2-领取完毕. 3-无法领取;
		public sbyte next_status; //下一个状态的标志. 0-当前可以领. 1-当前不可以领;
		public int count_down_time;//< 再次领取的倒计时. 单位:分钟;

		public OnlineRewardObtainReward_Re()
			: base(3802)
		{
			retcode = 0;
			status = 0;
			next_status = 0;
			count_down_time = 0;
		}

		public override object Clone()
		{
			return new OnlineRewardObtainReward_Re
			{
				retcode = retcode,
				status = status,
				next_status = next_status,
				count_down_time = count_down_time,
			};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(status);
			os.marshal(next_status);
			os.marshal(count_down_time);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			retcode = os.unmarshal_int();
			// Two sbyte reads in a row; swapping status and next_status here would exchange their
			// meanings without any error, because both have the same type.
			status = os.unmarshal_sbyte();
			next_status = os.unmarshal_sbyte();
			count_down_time = os.unmarshal_int();
			return os;
		}
	}
}
