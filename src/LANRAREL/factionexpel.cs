/*
 * Protocol message with roleid, expellee and localsid. marshal writes two longs and a uint, and
 * unmarshal reads them back in that order.
 */
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
	public class FactionExpel : Protocol
	{	
		public const int PROTOCOL_TYPE = 4213;
		public long	roleid;
		public long	expellee;
		public uint    localsid;

		public FactionExpel() : base(4213, 128, 1)
		{
			roleid = 0;
			expellee = 0;
			localsid = 0;
		}
		public override object Clone()
		{
			FactionExpel p = new FactionExpel();
			p.roleid = roleid;
			p.expellee = expellee;
			p.localsid = localsid;
			return p;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(expellee);
			os.marshal(localsid);
			return os;
		}

		/// <summary>
		/// roleid and expellee share the long type, so swapping them on one side would still decode
		/// but would exchange the two ids.
		/// </summary>
		public override OctetsStream unmarshal(OctetsStream os)
		{
			roleid = os.unmarshal_long();	
			expellee = os.unmarshal_long();	
			localsid = os.unmarshal_uint();	
			return os;
		}
	}
};
