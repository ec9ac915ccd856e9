/*
 * Answers a mail deletion as protocol type 1208 in the order session id, result code, mail id. All
 * three are ints, so only their position tells them apart when unmarshal reads them.
 */
namespace LANRAREL
{
	public class DeleteMail_Re : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 1208;
		public int localsid;
		public int retcode;
		public int mailid;

		public DeleteMail_Re() : base(PROTOCOL_TYPE, 32, 1)
		{
			localsid = 0;
			retcode = 0;
			mailid = 0;
		}

		public override object Clone()
		{
			return new DeleteMail_Re
			{
				localsid = localsid,
				retcode = retcode,
				mailid = mailid
			};
		}

		public override Common.OctetsStream marshal(Common.OctetsStream os)
		{
			os.marshal(localsid);
			os.marshal(retcode);
			os.marshal(mailid);
			return os;
		}

		public override Common.OctetsStream unmarshal(Common.OctetsStream os)
		{
			localsid = os.unmarshal_int();
			retcode = os.unmarshal_int();
			mailid = os.unmarshal_int();
			return os;
		}
	}
}
