/*
 * Reply to GMStopServer, numbered 1507 after its 1506, carrying retcode with gmroleid, server_id
 * and localsid, but not wait_sec.
 */
using LANRAREL.IO;
using LANRAREL.Common;

namespace LANRAREL
{
	public class GMStopServer_Re : LANRAREL.IO.Protocol
	{
		
		public const int PROTOCOL_TYPE = 1507;
		public int retcode;
		public long gmroleid;
		public int server_id;
		public uint localsid;
		
		public GMStopServer_Re() : base(1507, 64, 1)
		{		
			retcode = 0;
			gmroleid = 0L;
			server_id = 0;
			localsid = 0u;
		}
		
		public override object Clone()
		{
			return new GMStopServer_Re(){retcode = retcode, gmroleid = gmroleid, server_id = server_id, localsid = localsid};
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(gmroleid);
			os.marshal(server_id);
			os.marshal(localsid);
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			// Reads follow marshal's order with retcode first, so a reader starting at gmroleid
			// would misread every field.
			retcode = os.unmarshal_int();
			gmroleid = os.unmarshal_long();
			server_id = os.unmarshal_int();
			localsid = os.unmarshal_uint();
			return os;
		}
	}
}
