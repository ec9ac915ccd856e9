/*
 * Delete request carrying one int id. marshal and unmarshal handle only that field, and the
 * constructor leaves it at 0.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	//删除求购物品(客户端请求)
	public class PlayerGoodRequireDel : Command
	{
		public const int COMMAND_TYPE = 2038;

		public int id;//< 求购物品id

		public PlayerGoodRequireDel()
			: base(2038)
		{
			id = 0;
		}

		public override object Clone()
		{
			return new PlayerGoodRequireDel
				{
					id = id,
				};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(id);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			id = os.unmarshal_int();
			return os;
		}
	}
}
