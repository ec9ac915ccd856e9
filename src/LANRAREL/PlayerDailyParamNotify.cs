/*
 * Notification carrying a vector of id/value pairs followed by a signed-byte flag. marshal writes
 * the vector first, and unmarshal fills the existing vector before reading the flag.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	//通知角色身上记录的全部DailyParam信息
	public class PlayerDailyParamNotify : Command
	{
		public const int COMMAND_TYPE = 2053;

		public RpcDataVector<GPair> list;//< list.first <=> id;list.second <=> value
		/// <summary>
		/// A fresh instance has flag 0, the full-notification case in the note.
		/// </summary>
		public sbyte flag;//< 标识这次通知的用途.0-全部通知;1-新构建

		public PlayerDailyParamNotify()
			: base(2053)
		{
			list = new RpcDataVector<GPair>();
			flag = 0;
		}

		public override object Clone()
		{
			return new PlayerDailyParamNotify
				{
					list = (RpcDataVector<GPair>)list.Clone(),
					flag = flag,
				};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(list);
			os.marshal(flag);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(list);
			flag = os.unmarshal_sbyte();
			return os;
		}
	}
}
