/*
 * Notification wrapping one RequireGoods record. Writing and reading go through the stream's
 * object overloads, with reading filling the record made in the constructor, and Clone copies the
 * record through its own Clone.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	//添加求购物品信息(服务器通知全部玩家/角色)
	public class PlayerGoodRequireAddNotify : Command
	{
		public const int COMMAND_TYPE = 2040;

		public RequireGoods detail;//< 添加的求购物品详细信息

		public PlayerGoodRequireAddNotify()
			: base(2040)
		{
			detail = new RequireGoods();
		}

		public override object Clone()
		{
			return new PlayerGoodRequireAddNotify
				{
					detail = (RequireGoods)detail.Clone(),
				};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(detail);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(detail);
			return os;
		}
	}
}
