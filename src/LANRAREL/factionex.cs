/*
 * Protocol message with only roleid and localsid, encoded as a long then a uint. Clone copies both
 * values.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class FactionEx : Protocol
	{	
		public const int PROTOCOL_TYPE = 4227;
		public long	roleid;
		public uint    localsid;

		/// <summary>
		/// The first base argument repeats PROTOCOL_TYPE, so keep both numbers equal if either
		/// changes.
		/// </summary>
		public FactionEx() : base (4227, 128, 1)
		{
			roleid = 0;
			localsid = 0;
		}
		public override object Clone()
		{
			FactionEx p = new FactionEx();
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
