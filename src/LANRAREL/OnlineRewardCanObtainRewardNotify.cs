/*
 * Notification whose only payload is the signed-byte status flag, written with the sbyte overload
 * and read with unmarshal_sbyte.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	/**
	 * @class OnlineRewardCanObtainRewardNotify
	 * @desc 在线领奖活动是否在倒计时的协议
	 *
	 */
	public class OnlineRewardCanObtainRewardNotify : Command
	{
		public const int COMMAND_TYPE = 3803;

		/// <summary>
		/// Only 0 and 1 are described, but the field is an sbyte, so it can hold any value from
		/// -128 to 127.
		/// </summary>
		public sbyte status;//< 是否在倒计时的标志. 0-否, 1-是;

		public OnlineRewardCanObtainRewardNotify()
			: base(3803)
		{
			status = 0;
		}

		public override object Clone()
		{
			return new OnlineRewardCanObtainRewardNotify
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
