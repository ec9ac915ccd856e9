/*
 * Reply with retcode, roleid, a vector of GDanceTogetherRoleBasicInfo entries and localsid,
 * written and read in that order. The vector comes before localsid, so localsid is read only after
 * every entry has been consumed.
 */
namespace LANRAREL
{
	/// <summary>
	/// 获取比翼双飞角色的基本在线信息返回
	/// </summary>
	public class GetOnlineDanceTogetherRolesBasicInfo_Re : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 354;
		
		public int retcode;
		public long roleid;
		public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.GDanceTogetherRoleBasicInfo> dance_together_roles_basicinfo;
		public int localsid;

		public GetOnlineDanceTogetherRolesBasicInfo_Re() : base(354, 409600, 1)
		{
			retcode = 0;
			roleid = 0L;
			// The vector is made here so unmarshal can fill it in place. Clone replaces it in the
			// copy with the vector's own Clone result.
			dance_together_roles_basicinfo = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.GDanceTogetherRoleBasicInfo>();
			localsid = 0;
		}

		public override object Clone()
		{
			return new GetOnlineDanceTogetherRolesBasicInfo_Re{retcode = retcode, roleid = roleid, dance_together_roles_basicinfo = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.GDanceTogetherRoleBasicInfo>)dance_together_roles_basicinfo.Clone(), localsid = localsid};
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(dance_together_roles_basicinfo);
			os.marshal(localsid);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			retcode = os.unmarshal_int();
			roleid = os.unmarshal_long();
			os.unmarshal(dance_together_roles_basicinfo);
			localsid = os.unmarshal_int();
			return os;
		}
	}
}
