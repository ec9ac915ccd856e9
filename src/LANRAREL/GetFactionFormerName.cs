/*
 * Requests the former names of faction_id for roleid as protocol 4295, serializing localsid,
 * roleid and faction_id in that order.
 */
using LANRAREL.IO;
using LANRAREL.Common;

namespace LANRAREL
{
	public class GetFactionFormerName : LANRAREL.IO.Protocol
	{
		
		public const int PROTOCOL_TYPE = 4295;
		public int localsid;
		public long roleid;
		public long faction_id;
		
		public GetFactionFormerName() : base(4295, 62, 1)
		{		
			localsid = 0;
			roleid = 0L;
			faction_id = 0L;
		}
		
		public override object Clone()
		{
			return new GetFactionFormerName(){localsid = localsid, roleid = roleid, faction_id = faction_id};
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(localsid);
			os.marshal(roleid);
			os.marshal(faction_id);
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			// localsid leads as an int, then the two longs; the order must match marshal exactly,
			// because nothing on read tells roleid and faction_id apart.
			localsid = os.unmarshal_int();
			roleid = os.unmarshal_long();
			faction_id = os.unmarshal_long();
			return os;
		}
	}
}
