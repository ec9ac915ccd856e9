/*
 * Notification carrying a long role id and then an int level. unmarshal uses the long and int
 * reads in that order, so the widths must match marshal.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class PlayerAeratinBeginNotify : Command
	{
		public const int COMMAND_TYPE = 1094;

		public long roleid;
		public int level;

		public PlayerAeratinBeginNotify()
			: base(1094)
		{
			roleid = 0;
			level = 0;
		}

		public override object Clone()
		{
			return new PlayerAeratinBeginNotify
				{
					roleid = roleid,
					level = level,
				};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(level);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			roleid = os.unmarshal_long();
			level = os.unmarshal_int();
			return os;
		}
	}
}
