/*
 * Reply pairing a result code with a vector of music ids, serialized as the int and then the
 * vector, and read back in that order.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	//乐曲收藏删除返回协议，不发送
	public class MusicCollectionRemove_Re : Command
	{
		public const int COMMAND_TYPE = 2503;

		public int retcode;
		public IntVector musicids;

		public MusicCollectionRemove_Re()
			: base(2503)
		{
			retcode = 0;
			musicids = new IntVector();
		}

		public override object Clone()
		{
			return new MusicCollectionRemove_Re
				{
					retcode = retcode,
					musicids = (IntVector)musicids.Clone(),
				};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(musicids);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			// retcode must come off the stream before the vector, matching the order in marshal.
			retcode = os.unmarshal_int();
			os.unmarshal(musicids);
			return os;
		}
	}
}
