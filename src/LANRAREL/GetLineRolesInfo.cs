/*
 * Request for queue information on specific players. It carries the asking roleid, a vector of
 * LineRoleID values for the targets, and localsid. The vector is written between the two scalars
 * and read back into the instance the constructor creates, so that field must not be null before
 * unmarshal.
 */
namespace LANRAREL
{
	/// <summary>
	/// 排队信息：玩家获取指定玩家的排队信息
	/// </summary>
	public class GetLineRolesInfo : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 9002;

		public long roleid;
		public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.LineRoleID> line_roleids;
		public int localsid;

		public GetLineRolesInfo() : base(9002, 10240, 1)
		{
			roleid = 0L;
			line_roleids = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.LineRoleID>();
			localsid = 0;
		}

		public override object Clone()
		{
			return new GetLineRolesInfo{roleid = roleid, line_roleids = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.LineRoleID>)line_roleids.Clone(), localsid = localsid};
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(line_roleids);
			os.marshal(localsid);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			roleid = os.unmarshal_long();
			os.unmarshal(line_roleids);
			localsid = os.unmarshal_int();
			return os;
		}
	}
}
