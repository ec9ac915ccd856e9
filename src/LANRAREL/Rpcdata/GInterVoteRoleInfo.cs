/*
 * Carries one long roleid, marshalled alone. GInterVoteRoleBasicInfo inherits this layout and
 * replaces only Clone.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	/// <summary>
	/// One role of the interactive vote list.
	/// </summary>
	public class GInterVoteRoleInfo : MarshalData
	{
		public long roleid;

		public GInterVoteRoleInfo()
		{
			roleid = 0L;
		}

		public override Object Clone()
		{
			GInterVoteRoleInfo o = new GInterVoteRoleInfo();
			o.roleid = roleid;
			return o;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			// The whole encoding is this one long.
			os.marshal(roleid);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			roleid = os.unmarshal_long();
			return os;
		}
	}
}
