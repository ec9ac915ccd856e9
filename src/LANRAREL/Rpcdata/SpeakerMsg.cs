/*
 * Carries a speaker broadcast: sender id, name and gender, a type, vip_level and server_id, text
 * content, and a voice attachment named by filename with voice_length. marshal and unmarshal
 * process the nine fields in one shared order. Clone clones all three Octets fields, so edits to
 * the copy do not reach the original's buffers.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	public class SpeakerMsg : MarshalData
	{
		public long from;
		public Octets fromname;
		public byte fromgender;
		/// <summary>
		/// type, vip_level and server_id are int here, so vip_level takes a wider wire slot than
		/// the byte used in RoomMsg.
		/// </summary>
		public int type;
		public int vip_level;
		public int server_id;
		public Octets content;
		public Octets filename;
		public long voice_length;

		public SpeakerMsg()
		{
			from = 0;
			fromname = new Octets();
			fromgender = 0;
			type = 0;
			vip_level = 0;
			server_id = 0;
			content = new Octets();
			filename = new Octets();
			voice_length = 0;
		}

		public override Object Clone()
		{
			SpeakerMsg o = new SpeakerMsg();
			o.from = from;
			o.fromname = (Octets)fromname.Clone();
			o.fromgender = fromgender;
			o.type = type;
			o.vip_level = vip_level;
			o.server_id = server_id;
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
			os.marshal(type);
			os.marshal(vip_level);
			os.marshal(server_id);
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
			type = os.unmarshal_int();
			vip_level = os.unmarshal_int();
			server_id = os.unmarshal_int();
			content = os.unmarshal_Octets();
			filename = os.unmarshal_Octets();
			voice_length = os.unmarshal_long();
			return os;
		}
	}
}
