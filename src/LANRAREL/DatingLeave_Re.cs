/*
 * Answers a leave message as protocol type 8616. It puts a result code first, then the same role
 * id, reason and session id the request carries. Since decoding is positional, inserting a field
 * in marshal needs the same insertion in unmarshal at the same spot.
 */
namespace LANRAREL
{
	public class DatingLeave_Re : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 8616;
		public int retcode;
		public long roleid;
		public int leave_reason;
		public int localsid;

		public DatingLeave_Re() : base(PROTOCOL_TYPE, 4096, 1)
		{
			retcode = 0;
			roleid = 0;
			leave_reason = 0;
			localsid = 0;
		}

		public override object Clone()
		{
			return new DatingLeave_Re
			{
				retcode = retcode,
				roleid = roleid,
				leave_reason = leave_reason,
				localsid = localsid
			};
		}

		public override Common.OctetsStream marshal(Common.OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(leave_reason);
			os.marshal(localsid);
			return os;
		}

		public override Common.OctetsStream unmarshal(Common.OctetsStream os)
		{
			retcode = os.unmarshal_int();
			roleid = os.unmarshal_long();
			leave_reason = os.unmarshal_int();
			localsid = os.unmarshal_int();
			return os;
		}
	}
}
