using System;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	/// <summary>
	/// Basic info of one online role of the interactive vote list.
	/// </summary>
	public class GInterVoteRoleBasicInfo : MarshalData
	{
		public long roleid;

		public GInterVoteRoleBasicInfo()
		{
			roleid = 0L;
		}

		public override Object Clone()
		{
			GInterVoteRoleBasicInfo o = new GInterVoteRoleBasicInfo();
			o.roleid = roleid;
			return o;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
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
