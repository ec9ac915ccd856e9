/*
 * Notification wrapping one PVPRole object. Serialization goes entirely through the stream's
 * object overloads, and Clone copies the role through its own Clone.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class PVPUpdateNotify : Command
	{
		public const int COMMAND_TYPE = 3008;

		public PVPRole pvpinfo;

		public PVPUpdateNotify()
			: base(3008)
		{
			pvpinfo = new PVPRole();
		}

		public override object Clone()
		{
			return new PVPUpdateNotify
				{
					pvpinfo = (PVPRole)pvpinfo.Clone()
				};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(pvpinfo);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(pvpinfo);
			return os;
		}
	}
}
