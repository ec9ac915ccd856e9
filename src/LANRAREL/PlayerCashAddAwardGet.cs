/*
 * Request with one int index; marshal and unmarshal write and read only that field.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	//人民币玩家额外兑换钻石领取奖励协议(客户端请求)
	public class PlayerCashAddAwardGet : Command
	{
		public const int COMMAND_TYPE = 2051;

		/// <summary>
		/// Zero-based: index 0 asks for the first claim, and index 2 asks for the third.
		/// </summary>
		public int index;//< 领取次数 index + 1;

		public PlayerCashAddAwardGet()
			: base(2051)
		{
			index = 0;
		}

		public override object Clone()
		{
			return new PlayerCashAddAwardGet
				{
					index = index,
				};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(index);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			index = os.unmarshal_int();
			return os;
		}
	}
}
