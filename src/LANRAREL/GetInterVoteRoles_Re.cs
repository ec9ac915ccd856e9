/*
 * Reply returning a roleid, the vector of GInterVoteRoleInfo entries and localsid; it has no
 * retcode field. The vector sits between the two scalars on the wire, so it is unmarshalled into
 * the instance the constructor made before localsid is read.
 */
namespace LANRAREL
{
	/// <summary>
	/// 拉取界面角色互动投票信息返回
	/// </summary>
	public class GetInterVoteRoles_Re : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 347;

		public long roleid;
		public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.GInterVoteRoleInfo> inter_votes;
		public int localsid;

		public GetInterVoteRoles_Re() : base(347, 1024, 1)
		{
			roleid = 0L;
			inter_votes = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.GInterVoteRoleInfo>();
			localsid = 0;
		}

		public override object Clone()
		{
			return new GetInterVoteRoles_Re{roleid = roleid, inter_votes = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.GInterVoteRoleInfo>)inter_votes.Clone(), localsid = localsid};
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(inter_votes);
			os.marshal(localsid);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			roleid = os.unmarshal_long();
			os.unmarshal(inter_votes);
			localsid = os.unmarshal_int();
			return os;
		}
	}
}
