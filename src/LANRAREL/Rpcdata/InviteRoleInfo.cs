/*
 * Four fields in wire order: roleid (long), name (Octets), gender (sbyte) and level (int). Clone
 * copies each field and clones name.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	/// <summary>
	/// One role offered in the invite list.
	/// </summary>
	public class InviteRoleInfo : MarshalData
	{
		public long roleid;
		public Octets name;
		/// <summary>
		/// Unlike the byte gender of the other records here, this one is a signed sbyte, and it is
		/// read back with unmarshal_sbyte.
		/// </summary>
		public sbyte gender;
		public int level;

		public InviteRoleInfo()
		{
			roleid = 0L;
			// Starts empty, never null.
			name = new Octets();
			gender = 0;
			level = 0;
		}

		public override Object Clone()
		{
			InviteRoleInfo o = new InviteRoleInfo();
			o.roleid = roleid;
			o.name = (Octets)name.Clone();
			o.gender = gender;
			o.level = level;
			return o;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(name);
			os.marshal(gender);
			os.marshal(level);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			roleid = os.unmarshal_long();
			name = os.unmarshal_Octets();
			gender = os.unmarshal_sbyte();
			level = os.unmarshal_int();
			return os;
		}
	}
}
