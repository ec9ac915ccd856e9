/*
 * Notification carrying a single long, player, written with the long overload and read back with
 * unmarshal_long into the same field.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class PlayerAeratinEndNotify : Command
	{
		public const int COMMAND_TYPE = 1091;

		public long player;

		public PlayerAeratinEndNotify()
			: base(1091)
		{
			player = 0;
		}

		public override object Clone()
		{
			return new PlayerAeratinEndNotify
				{
					player = player,
				};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(player);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			player = os.unmarshal_long();
			return os;
		}
	}
}
