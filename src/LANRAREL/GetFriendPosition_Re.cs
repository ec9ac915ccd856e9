/*
 * Reply giving a friend's location as hall, logic_roomid and roomid, along with retcode, both role
 * ids, a need_password flag and localsid. Every field is a value type, so Clone copies each one
 * directly. marshal writes the fields in declaration order and unmarshal reads them back in the
 * same order.
 */
namespace LANRAREL
{
	/// <summary>
	/// 获取好友位置信息返回
	/// </summary>
	public class GetFriendPosition_Re : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 338;

		public int retcode;
		public long roleid;
		public long friendid;
		public int hall;
		public int logic_roomid;
		public int roomid;
		public sbyte need_password; /* 0-不需要密码，非0-需要密码 */
		public int localsid;

		public GetFriendPosition_Re() : base(338, 1024, 1)
		{
			retcode = 0;
			roleid = 0L;
			friendid = 0L;
			hall = 0;
			logic_roomid = 0;
			roomid = 0;
			need_password = 0;
			localsid = 0;
		}

		public override object Clone()
		{
			return new GetFriendPosition_Re{retcode = retcode, roleid = roleid, friendid = friendid, hall = hall, logic_roomid = logic_roomid, roomid = roomid, need_password = need_password, localsid = localsid};
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(friendid);
			os.marshal(hall);
			os.marshal(logic_roomid);
			os.marshal(roomid);
			// need_password is written as one signed byte and must be read with unmarshal_sbyte.
			// Reading it with any wider type would shift localsid.
			os.marshal(need_password);
			os.marshal(localsid);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			retcode = os.unmarshal_int();
			roleid = os.unmarshal_long();
			friendid = os.unmarshal_long();
			hall = os.unmarshal_int();
			logic_roomid = os.unmarshal_int();
			roomid = os.unmarshal_int();
			need_password = os.unmarshal_sbyte();
			localsid = os.unmarshal_int();
			return os;
		}
	}
}
