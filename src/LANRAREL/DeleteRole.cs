/*
 * Encodes a role deletion as protocol type 86 with the role id, an unsigned session id and a
 * server id, in that order. The reply, DeleteRole_Re, type 87, returns a result code plus the role
 * id and session id.
 */
namespace LANRAREL
{
	public class DeleteRole : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 86;
		public long roleid;
		public uint localsid;
		public int server_id;

		public DeleteRole() : base(PROTOCOL_TYPE, 32, 101)
		{
			roleid = 0;
			localsid = 0;
			server_id = 0;
		}

		public override object Clone()
		{
			return new DeleteRole
			{
				roleid = roleid,
				localsid = localsid,
				server_id = server_id
			};
		}

		public override Common.OctetsStream marshal(Common.OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(localsid);
			os.marshal(server_id);
			return os;
		}

		public override Common.OctetsStream unmarshal(Common.OctetsStream os)
		{
			roleid = os.unmarshal_long();
			localsid = os.unmarshal_uint();
			server_id = os.unmarshal_int();
			return os;
		}
	}
}
