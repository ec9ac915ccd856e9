/*
 * Notification pairing a signed-byte status with an int countdown. status is written first, then
 * count_down_time, and unmarshal reads them with the matching sbyte and int calls.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	/**
	 * @class OnlineRewardNotify
	 * @desc 通知玩家现在的在线领奖信息
	 *
	 */
	public class OnlineRewardNotify : Command
	{
		public const int COMMAND_TYPE = 3804;

		public sbyte status;//< 标志. 0-当前不能领;1-当前可以领;;
		/// <summary>
		/// Both fields start at 0, so a fresh instance means "cannot claim" with a zero-minute
		/// countdown.
		/// </summary>
		public int count_down_time;//< 倒计时的分钟数


		public OnlineRewardNotify()
			: base(3804)
		{
			status = 0;
			count_down_time = 0;
		}

		public override object Clone()
		{
			return new OnlineRewardNotify
				{
					status = status,
					count_down_time = count_down_time,
				};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(status);
			os.marshal(count_down_time);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			status = os.unmarshal_sbyte();
			count_down_time = os.unmarshal_int();
			return os;
		}
	}
}
