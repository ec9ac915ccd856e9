/*
 * Command holding a vector of music ids to remove. The vector is its only field, so marshal and
 * unmarshal each make one stream call.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	//客户端发送收藏删除，不发送返回
	//传入的id列表应服务端保存的列表，否则会被拒绝
	public class MusicCollectionRemove : Command
	{
		public const int COMMAND_TYPE = 2502;

		public IntVector musicids;

		public MusicCollectionRemove()
			: base(2502)
		{
			musicids = new IntVector();
		}

		public override object Clone()
		{
			// The vector goes through its own Clone call rather than being assigned by reference.
			return new MusicCollectionRemove
				{
					musicids = (IntVector)musicids.Clone(),
				};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(musicids);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(musicids);
			return os;
		}
	}
}
