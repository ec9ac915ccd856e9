/*
 * Request for the basic info of the friends whose ids are in friendids, on behalf of roleid. The
 * fields travel as roleid, the LongVector of ids, and localsid. unmarshal fills the existing
 * friendids instance instead of assigning a new one.
 */
namespace LANRAREL
{
	/// <summary>
	/// 获取好友基本息
	/// </summary>
	public class GetOnlineFriendsBasicInfo : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 335;
		
		public long roleid; /* 角色ID */
		public LANRAREL.Common.LongVector friendids; /* 客户端提供要获取的好友ID的最新列表 */
		public int localsid;

		public GetOnlineFriendsBasicInfo() : base(335, 1024, 1)
		{
			roleid = 0L;
			friendids = new LANRAREL.Common.LongVector();
			localsid = 0;
		}

		public override object Clone()
		{
			return new GetOnlineFriendsBasicInfo{roleid = roleid, friendids = (LANRAREL.Common.LongVector)friendids.Clone(), localsid = localsid};
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(friendids);
			os.marshal(localsid);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			roleid = os.unmarshal_long();
			os.unmarshal(friendids);
			localsid = os.unmarshal_int();
			return os;
		}
	}
}
