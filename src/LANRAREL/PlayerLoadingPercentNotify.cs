/*
 * Notification that adds a long role id in front of the loading flag and percent, giving long,
 * sbyte, byte on the wire. unmarshal reads the three with matching widths in the same order.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class PlayerLoadingPercentNotify : Command
	{
		public const int COMMAND_TYPE = 1209;
	
		public long roleid;
		public sbyte loading_flag;
		public byte percent;

		public PlayerLoadingPercentNotify()
			: base(1209)
		{
			roleid = 0;
			loading_flag = 0;
			percent = 0;
		}

		public override object Clone()
		{
			return new PlayerLoadingPercentNotify
				{
					roleid = roleid,
					loading_flag = loading_flag,
					percent = percent,
				};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(loading_flag);
			os.marshal(percent);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			// A read of the wrong width here would shift flag and percent onto the wrong bytes.
			roleid = os.unmarshal_long();
			loading_flag = os.unmarshal_sbyte();
			percent = os.unmarshal_byte();
			return os;
		}
	}
}
