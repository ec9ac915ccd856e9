using System;

namespace LANRAREL.Rpcdata
{
	/// <summary>
	/// Basic info of one online role of the interactive vote list: its roleid, as in
	/// GInterVoteRoleInfo.
	/// </summary>
	public class GInterVoteRoleBasicInfo : GInterVoteRoleInfo
	{
		public override Object Clone()
		{
			GInterVoteRoleBasicInfo o = new GInterVoteRoleBasicInfo();
			o.roleid = roleid;
			return o;
		}
	}
}
