/*
 * Defines protocol message 8120, which carries a server_id, a signed-byte multiple_rate_type,
 * is_lover_dance_mode, a float multiple_rate, start and end timestamps, a signed-byte is_stop and
 * a local session id. The eight fields are written in declaration order, and unmarshal reads them
 * back with matching types: int, sbyte, int, float, int, int, sbyte, int.
 */
using System;
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
	//   game服务器向gamedbd通告时段限定的活动倍率
	//   由服务器->服务器
	public class MultipleRateNotify : Protocol
	{
		public const int PROTOCOL_TYPE = 8120;

		public int	server_id;
		/// <summary>
		/// Held as sbyte with a range of -128 to 127, whereas message 8121 holds its
		/// multiple_rate_type as an int.
		/// </summary>
		public sbyte	multiple_rate_type;
		public int	is_lover_dance_mode;
		/// <summary>
		/// A 32-bit float, so a rate such as 1.5 is stored exactly but 1.1 is only approximated.
		/// </summary>
		public float	multiple_rate;
		public int	start_timestamp;
		public int	end_timestamp;
		public sbyte	is_stop;
		public int	localsid;

		public MultipleRateNotify() : base(8120, 1024, 1)
		{
			server_id = 0;
			multiple_rate_type = 0;
			is_lover_dance_mode = 0;
			multiple_rate = 0;
			start_timestamp = 0;
			end_timestamp = 0;
			is_stop = 0;
			localsid = 0;
		}

		public override Object Clone()
		{
			MultipleRateNotify _v_ = new MultipleRateNotify();
			_v_.server_id = this.server_id;
			_v_.multiple_rate_type = this.multiple_rate_type;
			_v_.is_lover_dance_mode = this.is_lover_dance_mode;
			_v_.multiple_rate = this.multiple_rate;
			_v_.start_timestamp = this.start_timestamp;
			_v_.end_timestamp = this.end_timestamp;
			_v_.is_stop = this.is_stop;
			_v_.localsid = this.localsid;
			return _v_;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(server_id);
			os.marshal(multiple_rate_type);
			os.marshal(is_lover_dance_mode);
			os.marshal(multiple_rate);
			os.marshal(start_timestamp);
			os.marshal(end_timestamp);
			os.marshal(is_stop);
			os.marshal(localsid);
			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			server_id = os.unmarshal_int();
			multiple_rate_type = os.unmarshal_sbyte();
			is_lover_dance_mode = os.unmarshal_int();
			multiple_rate = os.unmarshal_float();
			start_timestamp = os.unmarshal_int();
			end_timestamp = os.unmarshal_int();
			is_stop = os.unmarshal_sbyte();
			localsid = os.unmarshal_int();
			return os;
		}

	}
}
