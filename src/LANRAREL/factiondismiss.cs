/*
 * Protocol message with only roleid and localsid. marshal writes them as a long then a uint,
 * unmarshal reads them back in that order, and Clone copies both values.
 */
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
	public class FactionDismiss : Protocol
	{	
		public const int PROTOCOL_TYPE = 4223;
		public long	roleid;
		public uint    localsid;

		public FactionDismiss() : base (4223, 128, 1)
		{
			roleid = 0;
			localsid = 0;
		}
		public override object Clone()
		{
			FactionDismiss p = new FactionDismiss();
			p.roleid = roleid;
			p.localsid = localsid;
			return p;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(localsid);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			roleid = os.unmarshal_long();	
			localsid = os.unmarshal_uint();	
			return os;
		}
	}
};
