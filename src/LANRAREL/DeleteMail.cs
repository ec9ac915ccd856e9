/*
 * Encodes a mail deletion as protocol type 1207 with the role id, an int mail id and the session
 * id. The session id is read here as a signed int rather than the unsigned form the friend and
 * role messages use.
 */
namespace LANRAREL
{
	public class DeleteMail : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 1207;
		public long roleid;
		public int mailid;
		public int localsid;

		public DeleteMail() : base(PROTOCOL_TYPE, 32, 1)
		{
			roleid = 0;
			mailid = 0;
			localsid = 0;
		}

		public override object Clone()
		{
			return new DeleteMail
			{
				roleid = roleid,
				mailid = mailid,
				localsid = localsid
			};
		}

		public override Common.OctetsStream marshal(Common.OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(mailid);
			os.marshal(localsid);
			return os;
		}

		public override Common.OctetsStream unmarshal(Common.OctetsStream os)
		{
			roleid = os.unmarshal_long();
			mailid = os.unmarshal_int();
			localsid = os.unmarshal_int();
			return os;
		}
	}
}
