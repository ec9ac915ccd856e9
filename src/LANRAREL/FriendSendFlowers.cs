/*
 * Holds a flower-sending request from roleid to friendid as protocol 355; marshal and unmarshal
 * write and read roleid, friendid, flower_cfgid and localsid in one fixed order.
 */
using LANRAREL.IO;
using LANRAREL.Common;

namespace LANRAREL
{
	public class FriendSendFlowers : LANRAREL.IO.Protocol
	{
		
		public const int PROTOCOL_TYPE = 355;
		public long roleid;
		public long friendid;
		public int flower_cfgid;
		public int localsid;
		
		public FriendSendFlowers() : base(355, 32, 1)
		{		
			roleid = 0L;
			friendid = 0L;
			flower_cfgid = 0;
			localsid = 0;
		}
		
		public override object Clone()
		{
			return new FriendSendFlowers(){roleid = roleid, friendid = friendid, flower_cfgid = flower_cfgid, localsid = localsid};
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(friendid);
			os.marshal(flower_cfgid);
			os.marshal(localsid);
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			// Reads must mirror marshal exactly; reading an int where a long was written would
			// shift every later field.
			roleid = os.unmarshal_long();
			friendid = os.unmarshal_long();
			flower_cfgid = os.unmarshal_int();
			localsid = os.unmarshal_int();
			return os;
		}
	}
}
