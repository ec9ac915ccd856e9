/*
 * Describes a room for listing, with player and spectator counts and limits plus music data, and
 * serialises it through OctetsStream. marshal and unmarshal walk the fourteen fields in one shared
 * order, mixing int, byte and Octets widths. Clone copies every value and clones musicex, so the
 * copy owns its own buffer.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	public class RoomBriefInfo : MarshalData
	{
		public int logic_id;
		public int id;
		/// <summary>
		/// type, needpassword and the six count and limit fields are byte (0..255), while status,
		/// mode and musicid are int; each wire width comes from the overload chosen by the field's
		/// static type.
		/// </summary>
		public byte type;
		public int status;
		public byte needpassword;
		public int mode;
		public byte malenumber;
		public byte femalenumber;
		public byte playerlimit;
		public byte looker_malenumber;
		public byte looker_femalenumber;
		public byte lookerlimit;
		public int musicid;
		public Octets musicex;

		public RoomBriefInfo()
		{
			logic_id = 0;
			id = 0;
			type = 0;
			status = 0;
			needpassword = 0;
			mode = 0;
			malenumber = 0;
			femalenumber = 0;
			playerlimit = 0;
			looker_malenumber = 0;
			looker_femalenumber = 0;
			lookerlimit = 0;
			musicid = 0;
			musicex = new Octets();
		}

		public override Object Clone()
		{
			RoomBriefInfo o = new RoomBriefInfo();
			o.logic_id = logic_id;
			o.id = id;
			o.type = type;
			o.status = status;
			o.needpassword = needpassword;
			o.mode = mode;
			o.malenumber = malenumber;
			o.femalenumber = femalenumber;
			o.playerlimit = playerlimit;
			o.looker_malenumber = looker_malenumber;
			o.looker_femalenumber = looker_femalenumber;
			o.lookerlimit = lookerlimit;
			o.musicid = musicid;
			o.musicex = (Octets)musicex.Clone();
			return o;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(logic_id);
			os.marshal(id);
			os.marshal(type);
			os.marshal(status);
			os.marshal(needpassword);
			os.marshal(mode);
			os.marshal(malenumber);
			os.marshal(femalenumber);
			os.marshal(playerlimit);
			os.marshal(looker_malenumber);
			os.marshal(looker_femalenumber);
			os.marshal(lookerlimit);
			os.marshal(musicid);
			os.marshal(musicex);
			return os;
		}

		/// <summary>
		/// Reads in exactly the order marshal writes. If, for example, musicid and musicex were
		/// swapped here, the int read would consume the start of the Octets data and the values
		/// would come out wrong.
		/// </summary>
		public override OctetsStream unmarshal(OctetsStream os)
		{
			logic_id = os.unmarshal_int();
			id = os.unmarshal_int();
			type = os.unmarshal_byte();
			status = os.unmarshal_int();
			needpassword = os.unmarshal_byte();
			mode = os.unmarshal_int();
			malenumber = os.unmarshal_byte();
			femalenumber = os.unmarshal_byte();
			playerlimit = os.unmarshal_byte();
			looker_malenumber = os.unmarshal_byte();
			looker_femalenumber = os.unmarshal_byte();
			lookerlimit = os.unmarshal_byte();
			musicid = os.unmarshal_int();
			musicex = os.unmarshal_Octets();
			return os;
		}
	}
}
