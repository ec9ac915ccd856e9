/*
 * Carries a role-creation request as protocol type 84. The constructor seeds empty byte buffers
 * and a blank role record. marshal writes the six fields in declaration order, and unmarshal reads
 * them back in that same order.
 */
namespace LANRAREL
{
	public class CreateRole : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 84;
		public Common.Octets userid;
		public uint localsid;
		public Rpcdata.GRoleBasic roleinfo;
		public int pattern;
		public Common.Octets invited_code;
		public int server_id;

		public CreateRole() : base(PROTOCOL_TYPE, 8192, 101)
		{
			userid = new Common.Octets();
			localsid = 0;
			roleinfo = new Rpcdata.GRoleBasic();
			pattern = 0;
			invited_code = new Common.Octets();
			server_id = 0;
		}

		public override object Clone()
		{
			return new CreateRole
			{
				userid = (Common.Octets)userid.Clone(),
				localsid = localsid,
				roleinfo = (Rpcdata.GRoleBasic)roleinfo.Clone(),
				pattern = pattern,
				invited_code = (Common.Octets)invited_code.Clone(),
				server_id = server_id
			};
		}

		public override Common.OctetsStream marshal(Common.OctetsStream os)
		{
			os.marshal(userid);
			os.marshal(localsid);
			os.marshal(roleinfo);
			os.marshal(pattern);
			os.marshal(invited_code);
			os.marshal(server_id);
			return os;
		}

		public override Common.OctetsStream unmarshal(Common.OctetsStream os)
		{
			userid = os.unmarshal_Octets();
			localsid = os.unmarshal_uint();
			// The role record is filled in place rather than replaced, so the instance created in
			// the constructor, or set by Clone, is the one that receives the decoded data.
			os.unmarshal(roleinfo);
			pattern = os.unmarshal_int();
			invited_code = os.unmarshal_Octets();
			server_id = os.unmarshal_int();
			return os;
		}
	}
}
