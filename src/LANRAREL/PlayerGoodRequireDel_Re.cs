/*
 * Reply to a delete with a result code and the same id: two ints, written retcode first and read
 * back in the same order.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	//删除求购物品信息返回协议
	public class PlayerGoodRequireDel_Re : Command
	{
		public const int COMMAND_TYPE = 2039;

		public int retcode;
		public int id;//< 求购物品id

		public PlayerGoodRequireDel_Re()
			: base(2039)
		{
			retcode = 0;
			id = 0;
		}

		public override object Clone()
		{
			return new PlayerGoodRequireDel_Re
				{
					retcode = retcode,
					id = id,
				};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(id);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			retcode = os.unmarshal_int();
			id = os.unmarshal_int();
			return os;
		}
	}
}
