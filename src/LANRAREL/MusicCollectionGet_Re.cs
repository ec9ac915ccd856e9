/*
 * Reply carrying a result code followed by a vector of music ids. The int is written first, then
 * the vector through the stream's own marshal overload.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	//服务器返回乐曲收藏数据，客户端显示即可
	public class MusicCollectionGet_Re : Command
	{
		public const int COMMAND_TYPE = 2505;

		public int retcode;
		public IntVector musicids;

		public MusicCollectionGet_Re()
			: base(2505)
		{
			retcode = 0;
			musicids = new IntVector();
		}

		public override object Clone()
		{
			return new MusicCollectionGet_Re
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
			retcode = os.unmarshal_int();
			// Fills the musicids instance created in the constructor instead of assigning a new
			// one, so this read relies on that instance being in place.
			os.unmarshal(musicids);
			return os;
		}
	}
}
