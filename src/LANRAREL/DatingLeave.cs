/*
 * Encodes a leave message as protocol type 8615 with the role id, an int leave reason and the
 * session id. The reply type, 8616, repeats the reason after its result code.
 */
namespace LANRAREL
{
	public class DatingLeave : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 8615;
		public long roleid;
		public int leave_reason;
		public int localsid;

		public DatingLeave() : base(PROTOCOL_TYPE, 4096, 1)
		{
			roleid = 0;
			leave_reason = 0;
			localsid = 0;
		}

		public override object Clone()
		{
			return new DatingLeave
			{
				roleid = roleid,
				leave_reason = leave_reason,
				localsid = localsid
			};
		}

		public override Common.OctetsStream marshal(Common.OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(leave_reason);
			os.marshal(localsid);
			return os;
		}

		public override Common.OctetsStream unmarshal(Common.OctetsStream os)
		{
			roleid = os.unmarshal_long();
			leave_reason = os.unmarshal_int();
			localsid = os.unmarshal_int();
			return os;
		}
	}
}
