/*
 * Answers a role deletion as protocol type 87 with an int result code, the long role id and the
 * unsigned session id, encoded and decoded in that order. Unlike the request, it carries no server
 * id.
 */
namespace LANRAREL
{
	public class DeleteRole_Re : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 87;
		public int retcode;
		public long roleid;
		public uint localsid;

		public DeleteRole_Re() : base(PROTOCOL_TYPE, 32, 101)
		{
			retcode = 0;
			roleid = 0;
			localsid = 0;
		}

		public override object Clone()
		{
			return new DeleteRole_Re
			{
				retcode = retcode,
				roleid = roleid,
				localsid = localsid
			};
		}

		public override Common.OctetsStream marshal(Common.OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(localsid);
			return os;
		}

		public override Common.OctetsStream unmarshal(Common.OctetsStream os)
		{
			retcode = os.unmarshal_int();
			roleid = os.unmarshal_long();
			localsid = os.unmarshal_uint();
			return os;
		}
	}
}
