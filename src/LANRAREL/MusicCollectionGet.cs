/*
 * Request command with no payload. marshal and unmarshal return the stream untouched, so only the
 * command type 2504 identifies it on the wire.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	//客户端获取乐曲收藏。服务器返回乐曲id列表。
	public class MusicCollectionGet : Command
	{
		public const int COMMAND_TYPE = 2504;

		public MusicCollectionGet()
			: base(2504)
		{
		}

		public override object Clone()
		{
			MusicCollectionGet r = new MusicCollectionGet();
			return r;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			return os;
		}
	}
}
