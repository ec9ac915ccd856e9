/*
 * Payload-free command: marshal and unmarshal return the stream unchanged, so only the type code
 * identifies it.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class PlayerAeratinEnd : Command
	{
		public const int COMMAND_TYPE = 1099;

		public PlayerAeratinEnd()
			: base(1099)
		{
		}

		public override object Clone()
		{
			PlayerAeratinEnd r = new PlayerAeratinEnd();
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
