/*
 * Protocol message with only retcode and localsid, encoded as an int followed by a uint. unmarshal
 * reads them in that order, and Clone copies both values.
 */
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
	public class FactionDismiss_Re : Protocol
	{	
		public const int PROTOCOL_TYPE = 4224;
		public int	retcode;
		public uint    localsid;

		public FactionDismiss_Re() : base (4224, 128, 1)
		{
			retcode = 0;
			localsid = 0;
		}
		public override object Clone()
		{
			FactionDismiss_Re p = new FactionDismiss_Re();
			p.retcode = retcode;
			p.localsid = localsid;
			return p;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(localsid);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			retcode = os.unmarshal_int();	
			localsid = os.unmarshal_uint();	
			return os;
		}
	}
};
