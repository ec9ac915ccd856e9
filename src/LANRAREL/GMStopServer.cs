/*
 * Carries gmroleid, server_id, wait_sec and localsid as protocol 1506, written and read in that
 * fixed four-field order.
 */
using LANRAREL.IO;
using LANRAREL.Common;

namespace LANRAREL
{
	public class GMStopServer : LANRAREL.IO.Protocol
	{
		
		public const int PROTOCOL_TYPE = 1506;
		public long gmroleid;
		public int server_id;
		public int wait_sec;
		public uint localsid;
		
		public GMStopServer() : base(1506, 64, 1)
		{		
			gmroleid = 0L;
			server_id = 0;
			wait_sec = 0;
			localsid = 0u;
		}
		
		public override object Clone()
		{
			return new GMStopServer(){gmroleid = gmroleid, server_id = server_id, wait_sec = wait_sec, localsid = localsid};
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(gmroleid);
			os.marshal(server_id);
			os.marshal(wait_sec);
			os.marshal(localsid);
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			gmroleid = os.unmarshal_long();
			// server_id and wait_sec are both ints read back to back, so swapping their order in
			// one method only would silently exchange their values.
			server_id = os.unmarshal_int();
			wait_sec = os.unmarshal_int();
			localsid = os.unmarshal_uint();
			return os;
		}
	}
}
