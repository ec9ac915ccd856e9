/*
 * Lists a role in a room by id, room role type, name, gender and level. marshal and unmarshal
 * serialise these five fields in one fixed order. Clone deep-copies name and copies the rest by
 * value.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	public class RoomRoleBriefInfo : MarshalData
	{
		public long roleid;
		public int room_role_type;
		public Octets name;
		public byte gender;
		/// <summary>
		/// level is short, so it holds -32768..32767 and goes through the short overloads on both
		/// sides.
		/// </summary>
		public short level;

		public RoomRoleBriefInfo()
		{
			roleid = 0;
			room_role_type = 0;
			name = new Octets();
			gender = 0;
			level = 0;
		}

		public override Object Clone()
		{
			RoomRoleBriefInfo o = new RoomRoleBriefInfo();
			o.roleid = roleid;
			o.room_role_type = room_role_type;
			o.name = (Octets)name.Clone();
			o.gender = gender;
			o.level = level;
			return o;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(room_role_type);
			os.marshal(name);
			os.marshal(gender);
			os.marshal(level);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			roleid = os.unmarshal_long();
			room_role_type = os.unmarshal_int();
			name = os.unmarshal_Octets();
			gender = os.unmarshal_byte();
			level = os.unmarshal_short();
			return os;
		}
	}
}
