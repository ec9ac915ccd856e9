/*
 * Protocol message with roleid, factionid, a one-byte only_basic value and localsid. All are value
 * types, so Clone copies them directly, and marshal and unmarshal share one order.
 */
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
	public class FactionInfo : Protocol
	{	
		public const int PROTOCOL_TYPE = 4203;
		public long	roleid;
		public long	factionid;
		public sbyte	only_basic;
		public uint    localsid;

		/// <summary>
		/// Its second base argument is 64 instead of the 128 that most messages in this set pass.
		/// </summary>
		public FactionInfo() : base(4203, 64, 1)
		{
			roleid = 0;
			factionid = 0;
			only_basic = 0;
			localsid = 0;
		}
		public override object Clone()
		{
			FactionInfo p = new FactionInfo();
			p.roleid = roleid;
			p.factionid = factionid;
			p.only_basic = only_basic;
			p.localsid = localsid;
			return p;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(factionid);
			os.marshal(only_basic);
			os.marshal(localsid);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			roleid = os.unmarshal_long();	
			factionid = os.unmarshal_long();	
			only_basic = os.unmarshal_sbyte();	
			localsid = os.unmarshal_uint();	
			return os;
		}
	}
};
