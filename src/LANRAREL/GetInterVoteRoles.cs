/*
 * Request for the interaction vote data of a role. It carries only roleid and localsid, written as
 * a long and then an int and read back in that order.
 */
namespace LANRAREL
{
	/// <summary>
	/// 拉取界面角色互动投票信息
	/// </summary>
	public class GetInterVoteRoles : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 346;

		public long roleid;
		public int localsid;

		public GetInterVoteRoles() : base(346, 16, 1)
		{
			roleid = 0L;
			localsid = 0;
		}

		public override object Clone()
		{
			return new GetInterVoteRoles{roleid = roleid, localsid = localsid};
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
			localsid = os.unmarshal_int();
			return os;
		}
	}
}
