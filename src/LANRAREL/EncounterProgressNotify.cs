/*
 * Reports encounter progress as protocol type 8405 with a one-byte event id, a one-byte count and
 * the session id. Both counters are unsigned bytes, so each holds 0 to 255, and the int session id
 * follows them.
 */
namespace LANRAREL
{
	public class EncounterProgressNotify : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 8405;
		public byte eventid;
		public byte count;
		public int localsid;

		public EncounterProgressNotify() : base(PROTOCOL_TYPE, 32, 1)
		{
			eventid = 0;
			count = 0;
			localsid = 0;
		}

		public override object Clone()
		{
			return new EncounterProgressNotify
			{
				eventid = eventid,
				count = count,
				localsid = localsid
			};
		}

		public override Common.OctetsStream marshal(Common.OctetsStream os)
		{
			os.marshal(eventid);
			os.marshal(count);
			os.marshal(localsid);
			return os;
		}

		public override Common.OctetsStream unmarshal(Common.OctetsStream os)
		{
			eventid = os.unmarshal_byte();
			count = os.unmarshal_byte();
			localsid = os.unmarshal_int();
			return os;
		}
	}
}
