/*
 * Builds the protocol message that picks a role, with a role id, a line id and an sbyte
 * enter_inst, and serialises those three fields in that order. The constructor passes
 * PROTOCOL_TYPE and two further numbers to the Protocol base. Clone creates a new instance through
 * that constructor and copies the three fields.
 */
using System;
using LANRAREL.IO;
using LANRAREL.Common;

namespace LANRAREL
{
	public class SelectRole : Protocol
	{
		/// <summary>
		/// Declared new, so it hides the inherited member of the same name; code that reads
		/// Protocol.PROTOCOL_TYPE gets the base member, not 70.
		/// </summary>
		public new const int PROTOCOL_TYPE = 70;
		public long roleid;
		public int lineid;
		public sbyte enter_inst;

		public SelectRole() : base(PROTOCOL_TYPE, 32, 101)
		{
			roleid = 0;
			lineid = 0;
			enter_inst = 0;
		}

		public override Object Clone()
		{
			SelectRole o = new SelectRole();
			o.roleid = roleid;
			o.lineid = lineid;
			o.enter_inst = enter_inst;
			return o;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(lineid);
			os.marshal(enter_inst);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			roleid = os.unmarshal_long();
			lineid = os.unmarshal_int();
			enter_inst = os.unmarshal_sbyte();
			return os;
		}
	}
}
