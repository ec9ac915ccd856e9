/*
 * Wraps one music id as a command. marshal writes it as a single int, and unmarshal reads it back
 * from the same position.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	//服务器专用，客户端不要发送
	public class MusicCollectionAdd : Command
	{
		/// <summary>
		/// Equals the code passed to the base constructor below, so the two must stay equal.
		/// </summary>
		public const int COMMAND_TYPE = 2500;

		public int musicid;

		public MusicCollectionAdd()
			: base(2500)
		{
			musicid = 0;
		}

		public override object Clone()
		{
			return new MusicCollectionAdd
				{
					musicid = musicid,
				};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(musicid);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			musicid = os.unmarshal_int();
			return os;
		}
	}
}
