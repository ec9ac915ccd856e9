/*
 * A record of eight fields, written and read in one fixed order. gender and astrology are single
 * bytes and name is a length-prefixed Octets. Clone gives the copy its own name object. marshal
 * and unmarshal must list the fields identically, since the stream carries no field tags.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	/// <summary>
	/// Stage-three baby record; the fields keep the order and widths of the stage-two record.
	/// </summary>
	public class GBabyStage3Info : MarshalData
	{
		public long id;
		public int delete_time;
		public byte gender;
		public Octets name;
		public byte astrology;
		public int growth_value;
		public int feed_colddown_time;
		public int today_feed_count;

		public GBabyStage3Info()
		{
			id = 0L;
			delete_time = 0;
			gender = 0;
			// name starts as an empty Octets rather than null, so a default record can be
			// marshalled at once.
			name = new Octets();
			astrology = 0;
			growth_value = 0;
			feed_colddown_time = 0;
			today_feed_count = 0;
		}

		public override Object Clone()
		{
			GBabyStage3Info o = new GBabyStage3Info();
			o.id = id;
			o.delete_time = delete_time;
			o.gender = gender;
			// The copy gets the Octets returned by name.Clone() instead of sharing the original's
			// reference.
			o.name = (Octets)name.Clone();
			o.astrology = astrology;
			o.growth_value = growth_value;
			o.feed_colddown_time = feed_colddown_time;
			o.today_feed_count = today_feed_count;
			return o;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(id);
			os.marshal(delete_time);
			// gender is written as one byte, so a reader must use unmarshal_byte at this point.
			os.marshal(gender);
			os.marshal(name);
			os.marshal(astrology);
			os.marshal(growth_value);
			os.marshal(feed_colddown_time);
			os.marshal(today_feed_count);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			id = os.unmarshal_long();
			delete_time = os.unmarshal_int();
			gender = os.unmarshal_byte();
			// name is replaced by the Octets read from the stream, not filled in place.
			name = os.unmarshal_Octets();
			astrology = os.unmarshal_byte();
			growth_value = os.unmarshal_int();
			feed_colddown_time = os.unmarshal_int();
			today_feed_count = os.unmarshal_int();
			return os;
		}
	}
}
