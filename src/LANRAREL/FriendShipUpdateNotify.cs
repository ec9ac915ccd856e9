/*
 * Carries a change in the relation between roleid and friendid as protocol 342. It serializes
 * notify_type, the two ids, friend_ship and localsid in that order, with reads that match.
 */
using LANRAREL.IO;
using LANRAREL.Common;

namespace LANRAREL
{
	public class FriendShipUpdateNotify : LANRAREL.IO.Protocol
	{
		
		public const int PROTOCOL_TYPE = 342;
		public int notify_type;
		public long roleid;
		public long friendid;
		public int friend_ship;
		public int localsid;
		
		public FriendShipUpdateNotify() : base(342, 1024, 1)
		{		
			notify_type = 0;
			roleid = 0L;
			friendid = 0L;
			friend_ship = 0;
			localsid = 0;
		}
		
		public override object Clone()
		{
			return new FriendShipUpdateNotify(){notify_type = notify_type, roleid = roleid, friendid = friendid, friend_ship = friend_ship, localsid = localsid};
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(notify_type);
			os.marshal(roleid);
			os.marshal(friendid);
			os.marshal(friend_ship);
			os.marshal(localsid);
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			// notify_type leads the layout, so a reader must take this int before the two long
			// ids; starting at roleid would misread every field.
			notify_type = os.unmarshal_int();
			roleid = os.unmarshal_long();
			friendid = os.unmarshal_long();
			friend_ship = os.unmarshal_int();
			localsid = os.unmarshal_int();
			return os;
		}
	}
}
