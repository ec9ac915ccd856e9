/*
 * Reply carrying a vector of RequireGoods records as its only field. unmarshal fills the vector
 * created in the constructor, and Clone copies it through the vector's Clone.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	//求购物品列表
	public class PlayerGoodRequireList_Re : Command
	{
		public const int COMMAND_TYPE = 2037;

		public RpcDataVector<RequireGoods> details;//< 求购物品列表

		public PlayerGoodRequireList_Re()
			: base(2037)
		{
			details = new RpcDataVector<RequireGoods>();
		}

		public override object Clone()
		{
			return new PlayerGoodRequireList_Re
				{
					details = (RpcDataVector<RequireGoods>)details.Clone(),
				};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(details);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(details);
			return os;
		}
	}
}
