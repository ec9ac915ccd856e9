/*
 * Reply command holding a result code and the music id it refers to, written to the stream as two
 * ints: retcode first, then musicid.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	//服务器专用，客户端不要发送
	public class MusicCollectionAdd_Re : Command
	{
		public const int COMMAND_TYPE = 2501;

		public int retcode;

		public int musicid;

		public MusicCollectionAdd_Re()
			: base(2501)
		{
			retcode = 0;
			musicid = 0;
		}

		public override object Clone()
		{
			return new MusicCollectionAdd_Re
				{
					retcode = retcode,
					musicid = musicid,
				};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(musicid);
			return os;
		}

		/// <summary>
		/// Reads in the same order that marshal writes; swapping these two lines would put the id
		/// into retcode.
		/// </summary>
		public override OctetsStream unmarshal(OctetsStream os)
		{
			retcode = os.unmarshal_int();
			musicid = os.unmarshal_int();
			return os;
		}
	}
}
