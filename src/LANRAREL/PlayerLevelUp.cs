/*
 * Broadcast pairing a long role id with a short level. marshal writes the long and then the short,
 * and unmarshal uses unmarshal_long and unmarshal_short in that order.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	// 角色升级广播
	public class PlayerLevelUp : Command
	{
		public const int COMMAND_TYPE = 2006;

		public long roleid;
		/// <summary>
		/// Declared as a short, so level is limited to the range -32768 to 32767.
		/// </summary>
		public short level;

		public PlayerLevelUp()
			: base(2006)
		{
			roleid = 0;
			level = 0;
		}

		public override object Clone()
		{
			return new PlayerLevelUp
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
			level = os.unmarshal_short();
			return os;
		}
	}
}
