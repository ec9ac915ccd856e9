/*
 * A club id (long) followed by the club name (Octets). GRoleFactionInvite inherits this class
 * unchanged, so both share the same encoding.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	/// <summary>
	/// An invitation a role received from a club.
	/// </summary>
	public class RoleFactionInvite : MarshalData
	{
		public long factionid;
		public Octets factionname;

		/// <summary>
		/// Defaults give an id of zero and an empty name, so a fresh instance marshals without
		/// nulls.
		/// </summary>
		public RoleFactionInvite()
		{
			factionid = 0L;
			factionname = new Octets();
		}

		public override Object Clone()
		{
			RoleFactionInvite o = new RoleFactionInvite();
			o.factionid = factionid;
			o.factionname = (Octets)factionname.Clone();
			return o;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(factionid);
			os.marshal(factionname);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			// Both fields are overwritten from the stream, in the order marshal wrote them.
			factionid = os.unmarshal_long();
			factionname = os.unmarshal_Octets();
			return os;
		}
	}
}
