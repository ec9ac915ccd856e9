/*
 * Reply to GetLineRolesInfo holding retcode, roleid, a LineRoleInfo vector and localsid, which are
 * marshalled and unmarshalled in that order.
 */
namespace LANRAREL
{
	/// <summary>
	/// 排队信息：玩家获取指定玩家的排队信息返回
	/// </summary>
	public class GetLineRolesInfo_Re : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 9003;

		public int retcode;
		public long roleid;
		public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.LineRoleInfo> line_roles_info;
		public int localsid;

		public GetLineRolesInfo_Re() : base(9003, 10240, 1)
		{
			retcode = 0;
			roleid = 0L;
			// The vector is created empty so unmarshal has an instance to fill. It also means a
			// reply built in code still has a vector to marshal even when no entries were added.
			line_roles_info = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.LineRoleInfo>();
			localsid = 0;
		}

		public override object Clone()
		{
			return new GetLineRolesInfo_Re{retcode = retcode, roleid = roleid, line_roles_info = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.LineRoleInfo>)line_roles_info.Clone(), localsid = localsid};
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(line_roles_info);
			os.marshal(localsid);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			retcode = os.unmarshal_int();
			roleid = os.unmarshal_long();
			os.unmarshal(line_roles_info);
			localsid = os.unmarshal_int();
			return os;
		}
	}
}
