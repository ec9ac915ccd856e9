/*
 * Defines message type 339, carrying roleid, friendid and an int localsid. Every field is a value
 * type, so Clone copies them directly.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;
using LANRAREL.IO;

namespace LANRAREL
{
	public class FriendInvite : Protocol
	{
		public const int PROTOCOL_TYPE = 339; //protocol constant
		public long roleid;
		public long friendid;
		public int localsid;

		// The constructor of protocol
 		public FriendInvite() : base(PROTOCOL_TYPE, 32, 1) 
		{
			roleid = 0;
			friendid = 0;
			localsid = 0;
		}
		
		// Clone
		public override object Clone()
		{
			FriendInvite _Protocol_ = new FriendInvite();
			_Protocol_.roleid = roleid;
			_Protocol_.friendid = friendid;
			_Protocol_.localsid = localsid;
			return _Protocol_;
		}
		
		// Marshal Protocol Octets Stream OutPut
		public override OctetsStream marshal(OctetsStream _Os_)
		{
			_Os_.marshal(roleid);
			// roleid and friendid are both longs, so swapping their order on one side only would
			// not fail but would exchange the two ids.
			_Os_.marshal(friendid);
			_Os_.marshal(localsid);
			return _Os_;
		}
		
		// Unmarshal Protocol Octets Stream InPut
		public override OctetsStream unmarshal(OctetsStream _Os_)
		{
			roleid = _Os_.unmarshal_long();
			friendid = _Os_.unmarshal_long();
			localsid = _Os_.unmarshal_int();
			return _Os_;
		}

	}
}
