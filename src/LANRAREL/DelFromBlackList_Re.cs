/*
 * Answers a black-list removal as protocol type 328 with a result code, the member id and the
 * unsigned session id. marshal and unmarshal walk the fields in one order, so a change to either
 * must be mirrored in the other.
 */
namespace LANRAREL
{
	public class DelFromBlackList_Re : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 328;
		public int retcode;
		public long memberid;
		public uint localsid;

		public DelFromBlackList_Re() : base(PROTOCOL_TYPE, 32, 1)
		{
			retcode = 0;
			memberid = 0;
			localsid = 0;
		}

		public override object Clone()
		{
			return new DelFromBlackList_Re
			{
				retcode = retcode,
				memberid = memberid,
				localsid = localsid
			};
		}

		public override Common.OctetsStream marshal(Common.OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(memberid);
			os.marshal(localsid);
			return os;
		}

		public override Common.OctetsStream unmarshal(Common.OctetsStream os)
		{
			retcode = os.unmarshal_int();
			memberid = os.unmarshal_long();
			localsid = os.unmarshal_uint();
			return os;
		}
	}
}
