/*
 * Reply holding a result code and the claim index, two ints in retcode-then-index order on both
 * write and read.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	//人民币玩家额外钻石兑换领取奖励回复协议
	public class PlayerCashAddAwardGet_Re : Command
	{
		public const int COMMAND_TYPE = 2052;

		public int retcode;
		/// <summary>
		/// Uses the same zero-based index as the request, so index 1 stands for the second claim.
		/// </summary>
		public int index;//< 领取次数 index + 1

		public PlayerCashAddAwardGet_Re()
			: base(2052)
		{
			retcode = 0;
			index = 0;
		}

		public override object Clone()
		{
			return new PlayerCashAddAwardGet_Re
				{
					retcode = retcode,
					index = index,
				};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(index);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			retcode = os.unmarshal_int();
			index = os.unmarshal_int();
			return os;
		}
	}
}
