/*
 * Defines protocol message 8121, which carries dance_mode, multiple_rate_type, start and end
 * timestamps as 32-bit ints, a signed-byte is_stop and a local session id. All six fields are
 * value types, so Clone is a plain field copy.
 */
using System;
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
	//   游戏服务器通知gamedbd开始双倍时间信息
	//   由游戏服务器->gamed
	public class MoneyMultipleRateNotify : Protocol
	{
		public const int PROTOCOL_TYPE = 8121;

		public int	dance_mode;
		public int	multiple_rate_type;
		public int	start_timestamp;
		public int	end_timestamp;
		public sbyte	is_stop;
		public int	localsid;

		public MoneyMultipleRateNotify() : base(8121, 64, 1)
		{
			dance_mode = 0;
			multiple_rate_type = 0;
			start_timestamp = 0;
			end_timestamp = 0;
			is_stop = 0;
			localsid = 0;
		}

		public override Object Clone()
		{
			MoneyMultipleRateNotify _v_ = new MoneyMultipleRateNotify();
			_v_.dance_mode = this.dance_mode;
			_v_.multiple_rate_type = this.multiple_rate_type;
			_v_.start_timestamp = this.start_timestamp;
			_v_.end_timestamp = this.end_timestamp;
			_v_.is_stop = this.is_stop;
			_v_.localsid = this.localsid;
			return _v_;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(dance_mode);
			os.marshal(multiple_rate_type);
			os.marshal(start_timestamp);
			os.marshal(end_timestamp);
			// is_stop is the only sbyte field, written between end_timestamp and localsid.
			// unmarshal reads it with unmarshal_sbyte at the same position, and the two must stay
			// paired.
			os.marshal(is_stop);
			os.marshal(localsid);
			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			dance_mode = os.unmarshal_int();
			multiple_rate_type = os.unmarshal_int();
			start_timestamp = os.unmarshal_int();
			end_timestamp = os.unmarshal_int();
			is_stop = os.unmarshal_sbyte();
			localsid = os.unmarshal_int();
			return os;
		}

	}
}
