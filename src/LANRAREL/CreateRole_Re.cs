/*
 * Answers a role-creation request as protocol type 85, carrying a result code, the role id, the
 * session id and a full role record, encoded and decoded in one fixed field order.
 */
namespace LANRAREL
{
	public class CreateRole_Re : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 85;
		public int retcode;
		public long roleid;
		public uint localsid;
		public Rpcdata.GRoleInfo roleinfo;

		public CreateRole_Re() : base(PROTOCOL_TYPE, 118192, 101)
		{
			retcode = 0;
			roleid = 0;
			localsid = 0;
			roleinfo = new Rpcdata.GRoleInfo();
		}

		public override object Clone()
		{
			return new CreateRole_Re
			{
				retcode = retcode,
				roleid = roleid,
				localsid = localsid,
				roleinfo = (Rpcdata.GRoleInfo)roleinfo.Clone()
			};
		}

		public override Common.OctetsStream marshal(Common.OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(localsid);
			os.marshal(roleinfo);
			return os;
		}

		public override Common.OctetsStream unmarshal(Common.OctetsStream os)
		{
			retcode = os.unmarshal_int();
			roleid = os.unmarshal_long();
			localsid = os.unmarshal_uint();
			// Unlike the scalar fields, roleinfo is not reassigned here: os.unmarshal writes into
			// the instance already held, which the constructor creates.
			os.unmarshal(roleinfo);
			return os;
		}
	}
}
