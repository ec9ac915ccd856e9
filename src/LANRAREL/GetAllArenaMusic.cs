/*
 * Request side of the arena music exchange answered by GetAllArenaMusic_Re as protocol 9040; it
 * serializes roleid, serverid and localsid as protocol 9039.
 */
using LANRAREL.IO;
using LANRAREL.Common;

namespace LANRAREL
{
	public class GetAllArenaMusic : LANRAREL.IO.Protocol
	{
		
		public const int PROTOCOL_TYPE = 9039;
		public long roleid;
		public int serverid;
		public uint localsid;
		
		public GetAllArenaMusic() : base(9039, 2024, 1)
		{		
			roleid = 0L;
			serverid = 0;
			localsid = 0u;
		}
		
		public override object Clone()
		{
			return new GetAllArenaMusic(){roleid = roleid, serverid = serverid, localsid = localsid};
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(serverid);
			os.marshal(localsid);
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			roleid = os.unmarshal_long();
			serverid = os.unmarshal_int();
			// localsid is a uint here, so it pairs with unmarshal_uint; the friend and order
			// messages that declare it as int use unmarshal_int instead.
			localsid = os.unmarshal_uint();
			return os;
		}
	}
}
