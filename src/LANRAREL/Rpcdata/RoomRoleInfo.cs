/*
 * Holds the full in-room state of one role, including position, team, spouse and a nested baby
 * record, and serialises it through OctetsStream. marshal writes the thirteen fields in
 * declaration order and unmarshal reads them back in the same order. The nested PosInfo and
 * BabyRoomInfo are passed to os.marshal and os.unmarshal as objects. Clone clones name, pos and
 * baby, so the copy shares no reference objects.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	public class RoomRoleInfo : MarshalData
	{
		public long roleid;
		public int roomid;
		public Octets name;
		public byte gender;
		public short level;
		public PosInfo pos;
		public sbyte player_type;
		public sbyte status;
		public byte b_isgm;
		public byte team;
		public byte inmall;
		public long spouseid;
		public BabyRoomInfo baby;

		public RoomRoleInfo()
		{
			roleid = 0;
			roomid = 0;
			name = new Octets();
			gender = 0;
			level = 0;
			// pos and baby must be non-null before unmarshal, because it passes these existing
			// objects to os.unmarshal and never reassigns the fields; the constructor sets both.
			pos = new PosInfo();
			player_type = 0;
			status = 0;
			b_isgm = 0;
			team = 0;
			inmall = 0;
			spouseid = 0;
			baby = new BabyRoomInfo();
		}

		public override Object Clone()
		{
			RoomRoleInfo o = new RoomRoleInfo();
			o.roleid = roleid;
			o.roomid = roomid;
			o.name = (Octets)name.Clone();
			o.gender = gender;
			o.level = level;
			o.pos = (PosInfo)pos.Clone();
			o.player_type = player_type;
			o.status = status;
			o.b_isgm = b_isgm;
			o.team = team;
			o.inmall = inmall;
			o.spouseid = spouseid;
			o.baby = (BabyRoomInfo)baby.Clone();
			return o;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(roomid);
			os.marshal(name);
			os.marshal(gender);
			os.marshal(level);
			os.marshal(pos);
			os.marshal(player_type);
			os.marshal(status);
			os.marshal(b_isgm);
			os.marshal(team);
			os.marshal(inmall);
			os.marshal(spouseid);
			os.marshal(baby);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			roleid = os.unmarshal_long();
			roomid = os.unmarshal_int();
			name = os.unmarshal_Octets();
			gender = os.unmarshal_byte();
			level = os.unmarshal_short();
			os.unmarshal(pos);
			player_type = os.unmarshal_sbyte();
			status = os.unmarshal_sbyte();
			b_isgm = os.unmarshal_byte();
			team = os.unmarshal_byte();
			inmall = os.unmarshal_byte();
			spouseid = os.unmarshal_long();
			os.unmarshal(baby);
			return os;
		}
	}
}
