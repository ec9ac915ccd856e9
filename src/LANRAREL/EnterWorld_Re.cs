/*
 * Answers an enter-world request as protocol type 144 with a result code, the unsigned session id
 * and the role id. Here the session id sits before the role id, the reverse of the request's
 * layout.
 */
namespace LANRAREL
{
	public class EnterWorld_Re : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 144;
		public int retcode;
		public uint localsid;
		public long roleid;

		public EnterWorld_Re() : base(PROTOCOL_TYPE, 64, 101)
		{
			retcode = 0;
			localsid = 0;
			roleid = 0;
		}

		public override object Clone()
		{
			return new EnterWorld_Re
			{
				retcode = retcode,
				localsid = localsid,
				roleid = roleid
			};
		}

		public override Common.OctetsStream marshal(Common.OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(localsid);
			os.marshal(roleid);
			return os;
		}

		public override Common.OctetsStream unmarshal(Common.OctetsStream os)
		{
			retcode = os.unmarshal_int();
			localsid = os.unmarshal_uint();
			roleid = os.unmarshal_long();
			return os;
		}
	}
}
