/*
 * Request for a role's friend list. It carries roleid and an unsigned localsid, which marshal
 * writes in that order and unmarshal reads back with unmarshal_long and unmarshal_uint.
 */
namespace LANRAREL
{
	/// <summary>
	/// 请求获取角色的好友列表
	/// </summary>
	public class GetFriends : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 314;

		public long roleid; /* 角色ID */
		public uint localsid; /* 每次完整消息的交换 localsid 必须相同且唯一，由调用者本身负责管理，这个是为了兼容老的 client 的要求 */

		public GetFriends() : base(314, 64, 1)
		{
			roleid = 0L;
			localsid = 0u;
		}

		public override object Clone()
		{
			return new GetFriends{roleid = roleid, localsid = localsid};
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(localsid);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			roleid = os.unmarshal_long();
			localsid = os.unmarshal_uint();
			return os;
		}
	}
}
