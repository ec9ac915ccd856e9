/*
 * Requests the dance-together roles for roleid as protocol 349, writing roleid and then localsid
 * as a signed int.
 */
using LANRAREL.IO;
using LANRAREL.Common;

namespace LANRAREL
{
	public class GetDanceTogetherRoles : LANRAREL.IO.Protocol
	{
		
		public const int PROTOCOL_TYPE = 349;
		public long roleid;
		public int localsid;
		
		public GetDanceTogetherRoles() : base(349, 16, 1)
		{		
			roleid = 0L;
			localsid = 0;
		}
		
		public override object Clone()
		{
			return new GetDanceTogetherRoles(){roleid = roleid, localsid = localsid};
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
			// localsid is an int here, unlike GetBlackList's uint, so the int read is the one that
			// matches marshal.
			localsid = os.unmarshal_int();
			return os;
		}
	}
}
