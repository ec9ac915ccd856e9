/*
 * Encodes the attend message as protocol type 8612, holding a role id, a dating_fate int, a
 * one-byte gender filter and a session id, written and read in that order.
 */
namespace LANRAREL
{
	public class DatingAttend : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 8612;
		public long roleid;
		public int dating_fate;
		public byte filter_gender;
		public int localsid;

		public DatingAttend() : base(PROTOCOL_TYPE, 4096, 1)
		{
			roleid = 0;
			dating_fate = 0;
			filter_gender = 0;
			localsid = 0;
		}

		public override object Clone()
		{
			return new DatingAttend
			{
				roleid = roleid,
				dating_fate = dating_fate,
				filter_gender = filter_gender,
				localsid = localsid
			};
		}

		public override Common.OctetsStream marshal(Common.OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(dating_fate);
			os.marshal(filter_gender);
			os.marshal(localsid);
			return os;
		}

		public override Common.OctetsStream unmarshal(Common.OctetsStream os)
		{
			roleid = os.unmarshal_long();
			dating_fate = os.unmarshal_int();
			// filter_gender takes a single byte, so only values 0 to 255 can be carried.
			filter_gender = os.unmarshal_byte();
			localsid = os.unmarshal_int();
			return os;
		}
	}
}
