/*
 * Summarises a room by id, name, state, mode and head counts for transfer. marshal writes the
 * seven fields in declaration order and unmarshal reads them back in that same order, so the two
 * lists must be edited together or every later field is read from the wrong bytes. Clone
 * deep-copies name.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	public class RoomBasicInfo : MarshalData
	{
		public int roomid;
		public Octets name;
		public sbyte room_state;
		public sbyte room_mode;
		/// <summary>
		/// The counts are sbyte, so each can hold at most 127; in an unchecked context, casting 128
		/// into one wraps it to -128.
		/// </summary>
		public sbyte male_count;
		public sbyte female_count;
		public sbyte looker_count;

		public RoomBasicInfo()
		{
			roomid = 0;
			name = new Octets();
			room_state = 0;
			room_mode = 0;
			male_count = 0;
			female_count = 0;
			looker_count = 0;
		}

		public override Object Clone()
		{
			RoomBasicInfo o = new RoomBasicInfo();
			o.roomid = roomid;
			o.name = (Octets)name.Clone();
			o.room_state = room_state;
			o.room_mode = room_mode;
			o.male_count = male_count;
			o.female_count = female_count;
			o.looker_count = looker_count;
			return o;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roomid);
			os.marshal(name);
			os.marshal(room_state);
			os.marshal(room_mode);
			os.marshal(male_count);
			os.marshal(female_count);
			os.marshal(looker_count);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			roomid = os.unmarshal_int();
			name = os.unmarshal_Octets();
			room_state = os.unmarshal_sbyte();
			room_mode = os.unmarshal_sbyte();
			male_count = os.unmarshal_sbyte();
			female_count = os.unmarshal_sbyte();
			looker_count = os.unmarshal_sbyte();
			return os;
		}
	}
}
