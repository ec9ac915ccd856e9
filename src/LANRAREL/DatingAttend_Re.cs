/*
 * Replies to the attend message as protocol type 8613 with a result code, the role id and the
 * session id. unmarshal must read them in exactly the order marshal writes them, or later fields
 * decode from the wrong bytes.
 */
namespace LANRAREL
{
	public class DatingAttend_Re : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 8613;
		public int retcode;
		public long roleid;
		public int localsid;

		public DatingAttend_Re() : base(PROTOCOL_TYPE, 4096, 1)
		{
			retcode = 0;
			roleid = 0;
			localsid = 0;
		}

		public override object Clone()
		{
			return new DatingAttend_Re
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
			localsid = os.unmarshal_int();
			return os;
		}
	}
}
