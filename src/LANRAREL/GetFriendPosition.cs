/*
 * Request asking for the location of one friend, identified by the asking roleid and by friendid,
 * plus localsid. Both ids are longs written before the int localsid, and unmarshal reads them in
 * the same sequence, so swapping roleid and friendid on only one side would silently exchange
 * them.
 */
namespace LANRAREL
{
	/// <summary>
	/// 获取好友位置信息
	/// </summary>
	public class GetFriendPosition : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 337;

		public long roleid;
		public long friendid;
		public int localsid;

		public GetFriendPosition() : base(337, 32, 1)
		{
			roleid = 0L;
			friendid = 0L;
			localsid = 0;
		}

		public override object Clone()
		{
			return new GetFriendPosition{roleid = roleid, friendid = friendid, localsid = localsid};
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(friendid);
			os.marshal(localsid);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			roleid = os.unmarshal_long();
			friendid = os.unmarshal_long();
			localsid = os.unmarshal_int();
			return os;
		}
	}
}
