/*
 * Protocol message holding roleid, a one-byte flag, abdicate_id and localsid. Clone copies each
 * field, and marshal and unmarshal write and read those four fields in the same fixed order.
 */
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
	public class FactionAbdicate : Protocol
	{	
		public const int PROTOCOL_TYPE = 4233;
		public long	roleid;
		public sbyte	flag;
		public long	abdicate_id;
		public uint    localsid;

		/// <summary>
		/// The first base argument repeats PROTOCOL_TYPE, so change both values together.
		/// </summary>
		public FactionAbdicate() : base (4233, 128, 1)
		{
			roleid = 0;
			flag = 0;
			abdicate_id = 0;
			localsid = 0;
		}
		public override object Clone()
		{
			FactionAbdicate p = new FactionAbdicate();
			p.roleid = roleid;
			p.flag = flag;
			p.abdicate_id = abdicate_id;
			p.localsid = localsid;
			return p;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(flag);
			os.marshal(abdicate_id);
			os.marshal(localsid);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			roleid = os.unmarshal_long();	
			flag = os.unmarshal_sbyte();	
			abdicate_id = os.unmarshal_long();	
			localsid = os.unmarshal_uint();	
			return os;
		}
	}
};
