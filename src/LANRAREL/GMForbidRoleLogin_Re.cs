/*
 * Reply to GMForbidRoleLogin, numbered 1505 after its 1504, carrying retcode, gmroleid,
 * forbid_roleid and localsid.
 */
using LANRAREL.IO;
using LANRAREL.Common;

namespace LANRAREL
{
	public class GMForbidRoleLogin_Re : LANRAREL.IO.Protocol
	{
		
		public const int PROTOCOL_TYPE = 1505;
		public int retcode;
		public long gmroleid;
		public long forbid_roleid;
		public uint localsid;
		
		public GMForbidRoleLogin_Re() : base(1505, 64, 1)
		{		
			retcode = 0;
			gmroleid = 0L;
			forbid_roleid = 0L;
			localsid = 0u;
		}
		
		public override object Clone()
		{
			return new GMForbidRoleLogin_Re(){retcode = retcode, gmroleid = gmroleid, forbid_roleid = forbid_roleid, localsid = localsid};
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
			// The field layout matches GMForbidRoleChat_Re exactly; the two types differ in
			// protocol number, 1503 against 1505.
			retcode = os.unmarshal_int();
			gmroleid = os.unmarshal_long();
			forbid_roleid = os.unmarshal_long();
			localsid = os.unmarshal_uint();
			return os;
		}
	}
}
