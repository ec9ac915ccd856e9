/*
 * Holds a quiz term id, two vote counts and a nested RoleVotes record. Clone copies them, and the
 * stream methods write or read them in the order term_id, primary_votes, second_votes, max_role.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
public class CQuizCommonInfo : MarshalData
{
	public int term_id; // 届id
	public int primary_votes; // 主张票数
	public int second_votes; // 次张票数
	public RoleVotes max_role; // 最多票的角色

	public CQuizCommonInfo()
	{
		term_id = 0;
		primary_votes = 0;
		second_votes = 0;
		max_role = new RoleVotes();
	}

	public override object Clone()
	{
		return new CQuizCommonInfo()
		{
			term_id = this.term_id,
			primary_votes = this.primary_votes,
			second_votes = this.second_votes,
			max_role = (RoleVotes)this.max_role.Clone()
		};
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.term_id);
		os.marshal(this.primary_votes);
		os.marshal(this.second_votes);
		os.marshal(this.max_role);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		this.term_id = os.unmarshal_int();
		this.primary_votes = os.unmarshal_int();
		this.second_votes = os.unmarshal_int();
		// max_role is read into the instance made by the constructor or by Clone, so it is not
		// replaced here.
		os.unmarshal(this.max_role);
		return os;
	}
}

}
