/*
 * Reply to GMForbidRoleChat, numbered 1503 after its 1502, carrying retcode, the two role ids and
 * localsid.
 */
using LANRAREL.IO;
using LANRAREL.Common;

namespace LANRAREL
{
	public class GMForbidRoleChat_Re : LANRAREL.IO.Protocol
	{
		
		public const int PROTOCOL_TYPE = 1503;
		public int retcode;
		public long gmroleid;
		public long forbid_roleid;
		public uint localsid;
		
		public GMForbidRoleChat_Re() : base(1503, 64, 1)
		{		
			retcode = 0;
			gmroleid = 0L;
			forbid_roleid = 0L;
			localsid = 0u;
		}
		
		public override object Clone()
		{
			return new GMForbidRoleChat_Re(){retcode = retcode, gmroleid = gmroleid, forbid_roleid = forbid_roleid, localsid = localsid};
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(gmroleid);
			os.marshal(forbid_roleid);
			os.marshal(localsid);
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			// Reads follow marshal's order: retcode, gmroleid, forbid_roleid, localsid; the
			// request's duration and reason are not carried back in this reply.
			retcode = os.unmarshal_int();
			gmroleid = os.unmarshal_long();
			forbid_roleid = os.unmarshal_long();
			localsid = os.unmarshal_uint();
			return os;
		}
	}
}
