/*
 * Carries one chat message posted in a room: sender id, name, gender and vip_level, text content,
 * and a voice attachment described by filename and voice_length. marshal and unmarshal keep the
 * same seven-field order. Clone clones each of the three Octets fields, so the copy shares no
 * buffer with the original.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	public class RoomMsg : MarshalData
	{
		public long from;
		public Octets fromname;
		public byte fromgender;
		/// <summary>
		/// vip_level is a byte here (0..255), and the byte overloads fix its wire width on both
		/// sides.
		/// </summary>
		public byte vip_level;
		public Octets content;
		public Octets filename;
		public long voice_length;

		public RoomMsg()
		{
			from = 0;
			fromname = new Octets();
			fromgender = 0;
			vip_level = 0;
			content = new Octets();
			filename = new Octets();
			voice_length = 0;
		}

		public override Object Clone()
		{
			RoomMsg o = new RoomMsg();
			o.from = from;
			o.fromname = (Octets)fromname.Clone();
			o.fromgender = fromgender;
			o.vip_level = vip_level;
			o.content = (Octets)content.Clone();
			o.filename = (Octets)filename.Clone();
			o.voice_length = voice_length;
			return o;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(from);
			os.marshal(fromname);
			os.marshal(fromgender);
			os.marshal(vip_level);
			os.marshal(content);
			os.marshal(filename);
			os.marshal(voice_length);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			from = os.unmarshal_long();
			fromname = os.unmarshal_Octets();
			fromgender = os.unmarshal_byte();
			vip_level = os.unmarshal_byte();
			content = os.unmarshal_Octets();
			filename = os.unmarshal_Octets();
			voice_length = os.unmarshal_long();
			return os;
		}
	}
}
