/*
 * Protocol message with roleid, candidate, a one-byte title and localsid. All are value types, so
 * Clone is a plain field copy, and marshal and unmarshal share one order.
 */
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
	public class FactionAppoint : Protocol
	{	
		public const int PROTOCOL_TYPE = 4221;
		public long	roleid;
		public long	candidate;
		public sbyte	title;
		public uint    localsid;

		public FactionAppoint() : base (4221, 128, 1)
		{
			roleid = 0;
			candidate = 0;
			title = 0;
			localsid = 0;
		}
		public override object Clone()
		{
			FactionAppoint p = new FactionAppoint();
			p.roleid = roleid;
			p.candidate = candidate;
			p.title = title;
			p.localsid = localsid;
			return p;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(candidate);
			os.marshal(title);
			os.marshal(localsid);
			return os;
		}

		/// <summary>
		/// roleid and candidate are both longs. Swapping their order on one side only would still
		/// decode but would exchange the two ids.
		/// </summary>
		public override OctetsStream unmarshal(OctetsStream os)
		{
			roleid = os.unmarshal_long();	
			candidate = os.unmarshal_long();	
			title = os.unmarshal_sbyte();	
			localsid = os.unmarshal_uint();	
			return os;
		}
	}
};
