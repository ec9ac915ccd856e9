/*
 * Five fields in wire order: roleid (long), rank (int), rolename (Octets), gender (byte) and score
 * (int). Clone copies them and gives the copy its own rolename object.
 */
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
		public Octets rolename;
		public byte gender;
		public int score;

		public GStageRank()
		{
			roleid = 0L;
			rank = 0;
			// An empty Octets rather than null keeps marshal of a fresh entry working.
			rolename = new Octets();
			gender = 0;
			score = 0;
		}

		public override Object Clone()
		{
			GStageRank o = new GStageRank();
			o.roleid = roleid;
			o.rank = rank;
			o.rolename = (Octets)rolename.Clone();
			o.gender = gender;
			o.score = score;
			return o;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(rank);
			os.marshal(rolename);
			os.marshal(gender);
			os.marshal(score);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			roleid = os.unmarshal_long();
			rank = os.unmarshal_int();
			rolename = os.unmarshal_Octets();
			// gender is one byte here, so it sits between rolename and score in the stream.
			gender = os.unmarshal_byte();
			score = os.unmarshal_int();
			return os;
		}
	}
}
