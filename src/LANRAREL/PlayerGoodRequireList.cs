/*
 * List request whose only field is reserved1, an sbyte that is still written and read. The payload
 * therefore keeps that slot even though its value carries nothing.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	//查看全部求购物品列表(客户端请求)
	public class PlayerGoodRequireList : Command
	{
		public const int COMMAND_TYPE = 2036;

		public sbyte reserved1;//< 无意义字段(废弃)

		public PlayerGoodRequireList()
			: base(2036)
		{
			reserved1 = 0;
		}

		public override object Clone()
		{
			return new PlayerGoodRequireList
				{
					reserved1 = reserved1,
				};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(reserved1);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			reserved1 = os.unmarshal_sbyte();
			return os;
		}
	}
}
