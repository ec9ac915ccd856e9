/*
 * Answers a friend removal as protocol type 319 with a result code, the friend's id and the
 * unsigned session id. The result code is written first, so it is the first int unmarshal reads.
 */
namespace LANRAREL
{
	public class DelFriend_Re : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 319;
		public int retcode;
		public long friendid;
		public uint localsid;

		public DelFriend_Re() : base(PROTOCOL_TYPE, 32, 1)
		{
			retcode = 0;
			friendid = 0;
			localsid = 0;
		}

		public override object Clone()
		{
			return new DelFriend_Re
			{
				retcode = retcode,
				friendid = friendid,
				localsid = localsid
			};
		}

		public override Common.OctetsStream marshal(Common.OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(friendid);
			os.marshal(localsid);
			return os;
		}

		public override Common.OctetsStream unmarshal(Common.OctetsStream os)
		{
			retcode = os.unmarshal_int();
			friendid = os.unmarshal_long();
			localsid = os.unmarshal_uint();
			return os;
		}
	}
}
