/*
 * Requests the black list for roleid as protocol 329, serializing only roleid and localsid.
 */
using LANRAREL.IO;
using LANRAREL.Common;

namespace LANRAREL
{
	public class GetBlackList : LANRAREL.IO.Protocol
	{
		
		public const int PROTOCOL_TYPE = 329;
		public long roleid;
		public uint localsid;
		
		public GetBlackList() : base(329, 64, 1)
		{		
			roleid = 0L;
			localsid = 0u;
		}
		
		public override object Clone()
		{
			return new GetBlackList(){roleid = roleid, localsid = localsid};
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(localsid);
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			// roleid is read first because marshal writes it first; localsid follows as a uint.
			roleid = os.unmarshal_long();
			localsid = os.unmarshal_uint();
			return os;
		}
	}
}
