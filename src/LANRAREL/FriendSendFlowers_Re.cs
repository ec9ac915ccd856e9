/*
 * Reply to FriendSendFlowers, numbered 356 right after its 355, repeating the request's four
 * fields behind a leading retcode.
 */
using LANRAREL.IO;
using LANRAREL.Common;

namespace LANRAREL
{
	public class FriendSendFlowers_Re : LANRAREL.IO.Protocol
	{
		
		public const int PROTOCOL_TYPE = 356;
		public int retcode;
		public long roleid;
		public long friendid;
		public int flower_cfgid;
		public int localsid;
		
		public FriendSendFlowers_Re() : base(356, 32, 1)
		{		
			retcode = 0;
			roleid = 0L;
			friendid = 0L;
			flower_cfgid = 0;
			localsid = 0;
		}
		
		public override object Clone()
		{
			// Every field is a value type, so assigning each one gives a copy that shares no state
			// with this instance.
			return new FriendSendFlowers_Re(){retcode = retcode, roleid = roleid, friendid = friendid, flower_cfgid = flower_cfgid, localsid = localsid};
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(friendid);
			os.marshal(flower_cfgid);
			os.marshal(localsid);
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			// retcode is read first because marshal writes it first; the remaining four fields
			// follow in the request's order.
			retcode = os.unmarshal_int();
			roleid = os.unmarshal_long();
			friendid = os.unmarshal_long();
			flower_cfgid = os.unmarshal_int();
			localsid = os.unmarshal_int();
			return os;
		}
	}
}
