/*
 * Carries an int error code and an info byte buffer as protocol type 5. Clone copies the buffer
 * through Octets.Clone, and unmarshal assigns a newly read buffer to info.
 */
namespace LANRAREL
{
	public class ErrorInfo : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 5;
		public int retcode;
		public Common.Octets info;

		public ErrorInfo() : base(PROTOCOL_TYPE, 256, 1)
		{
			retcode = 0;
			info = new Common.Octets();
		}

		public override object Clone()
		{
			return new ErrorInfo
			{
				retcode = retcode,
				info = (Common.Octets)info.Clone()
			};
		}

		public override Common.OctetsStream marshal(Common.OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(info);
			return os;
		}

		public override Common.OctetsStream unmarshal(Common.OctetsStream os)
		{
			retcode = os.unmarshal_int();
			info = os.unmarshal_Octets();
			return os;
		}
	}
}
