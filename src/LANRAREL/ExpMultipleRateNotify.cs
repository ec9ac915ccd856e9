/*
 * Announces an experience multiple-rate period as protocol type 8118. It carries the server id,
 * dance mode, rate type, and start and end timestamps as ints, then an is_stop flag and the
 * session id. marshal and unmarshal keep this order, and every field is a value type, so Clone
 * just copies them.
 */
namespace LANRAREL
{
	public class ExpMultipleRateNotify : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 8118;
		public int server_id;
		public int dance_mode;
		public int multiple_rate_type;
		public int start_timestamp;
		public int end_timestamp;
		public sbyte is_stop;
		public int localsid;

		public ExpMultipleRateNotify() : base(PROTOCOL_TYPE, 64, 1)
		{
			server_id = 0;
			dance_mode = 0;
			multiple_rate_type = 0;
			start_timestamp = 0;
			end_timestamp = 0;
			is_stop = 0;
			localsid = 0;
		}

		public override object Clone()
		{
			return new ExpMultipleRateNotify
			{
				server_id = server_id,
				dance_mode = dance_mode,
				multiple_rate_type = multiple_rate_type,
				start_timestamp = start_timestamp,
				end_timestamp = end_timestamp,
				is_stop = is_stop,
				localsid = localsid
			};
		}

		public override Common.OctetsStream marshal(Common.OctetsStream os)
		{
			os.marshal(server_id);
			os.marshal(dance_mode);
			os.marshal(multiple_rate_type);
			os.marshal(start_timestamp);
			os.marshal(end_timestamp);
			os.marshal(is_stop);
			os.marshal(localsid);
			return os;
		}

		public override Common.OctetsStream unmarshal(Common.OctetsStream os)
		{
			server_id = os.unmarshal_int();
			dance_mode = os.unmarshal_int();
			multiple_rate_type = os.unmarshal_int();
			start_timestamp = os.unmarshal_int();
			end_timestamp = os.unmarshal_int();
			// is_stop is a single signed byte between two ints; decoding it at any other width
			// would misalign localsid.
			is_stop = os.unmarshal_sbyte();
			localsid = os.unmarshal_int();
			return os;
		}
	}
}
