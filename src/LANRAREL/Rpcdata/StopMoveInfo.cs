/*
 * Reports where a role stopped moving: its id, x/y/z position as floats, speed, move mode and
 * direction. marshal and unmarshal keep the seven fields in one order, and Clone copies each by
 * value.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	public class StopMoveInfo : MarshalData
	{
		public long roleid;
		public float x;
		public float y;
		public float z;
		public short speed;
		public byte move_mode;
		/// <summary>
		/// dir is a byte, so it can hold only 256 distinct values (0..255); speed is a short.
		/// </summary>
		public byte dir;

		public StopMoveInfo()
		{
			roleid = 0;
			x = 0f;
			y = 0f;
			z = 0f;
			speed = 0;
			move_mode = 0;
			dir = 0;
		}

		public override Object Clone()
		{
			StopMoveInfo o = new StopMoveInfo();
			o.roleid = roleid;
			o.x = x;
			o.y = y;
			o.z = z;
			o.speed = speed;
			o.move_mode = move_mode;
			o.dir = dir;
			return o;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(x);
			os.marshal(y);
			os.marshal(z);
			os.marshal(speed);
			os.marshal(move_mode);
			os.marshal(dir);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			roleid = os.unmarshal_long();
			x = os.unmarshal_float();
			y = os.unmarshal_float();
			z = os.unmarshal_float();
			speed = os.unmarshal_short();
			move_mode = os.unmarshal_byte();
			dir = os.unmarshal_byte();
			return os;
		}
	}
}
