/*
 * Carries one role's vote tally as a wire record. marshal writes roleid, name, primary_votes and
 * second_votes to an OctetsStream in that order, and unmarshal reads them back in the same order.
 * Clone returns an independent copy.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	public class RoleVotes : MarshalData
	{
		public long roleid;
		public Octets name;
		public int primary_votes;
		public int second_votes;

		public RoleVotes()
		{
			roleid = 0;
			// An empty Octets rather than null, because Clone calls name.Clone() and would throw
			// on null.
			name = new Octets();
			primary_votes = 0;
			second_votes = 0;
		}

		public override Object Clone()
		{
			RoleVotes o = new RoleVotes();
			o.roleid = roleid;
			o.name = (Octets)name.Clone();
			o.primary_votes = primary_votes;
			o.second_votes = second_votes;
			return o;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(name);
			os.marshal(primary_votes);
			os.marshal(second_votes);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			roleid = os.unmarshal_long();
			name = os.unmarshal_Octets();
			primary_votes = os.unmarshal_int();
			second_votes = os.unmarshal_int();
			return os;
		}
	}
}
