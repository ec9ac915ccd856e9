using System;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	/// <summary>
	/// One entry of a stage leaderboard.
	/// </summary>
	public class GStageRank : MarshalData
	{
		public long roleid;
		public int rank;

		public GStageRank()
		{
			roleid = 0L;
			rank = 0;
		}

		public override Object Clone()
		{
			GStageRank o = new GStageRank();
			o.roleid = roleid;
			o.rank = rank;
			return o;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(rank);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			roleid = os.unmarshal_long();
			rank = os.unmarshal_int();
			return os;
		}
	}
}
