/*
 * Pairs a role id with a role name. The long is written first, then the name as Octets, and
 * unmarshal reads them back in that order.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	/// <summary>
	/// An invitation sent by the club to a role.
	/// </summary>
	public class GFactionInvite : MarshalData
	{
		public long roleid;
		public Octets rolename;

		public GFactionInvite()
		{
			roleid = 0L;
			// Defaults to an empty Octets so marshal never meets a null name.
			rolename = new Octets();
		}

		public override Object Clone()
		{
			GFactionInvite o = new GFactionInvite();
			o.roleid = roleid;
			// The copy holds its own cloned name object.
			o.rolename = (Octets)rolename.Clone();
			return o;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(rolename);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			roleid = os.unmarshal_long();
			rolename = os.unmarshal_Octets();
			return os;
		}
	}
}
