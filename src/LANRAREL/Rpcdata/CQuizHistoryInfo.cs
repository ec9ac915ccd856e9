/*
 * Holds the same three int fields as the common quiz record, without the role entry. marshal and
 * unmarshal handle them as ints in the order term_id, primary_votes, second_votes.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
public class CQuizHistoryInfo : MarshalData
{
	public int term_id; // 届id
	public int primary_votes; // 主张票数
	public int second_votes; // 次张票数

	public CQuizHistoryInfo()
	{
		term_id = 0;
		primary_votes = 0;
		second_votes = 0;
	}

	public override object Clone()
	{
		return new CQuizHistoryInfo()
		{
			term_id = this.term_id,
			primary_votes = this.primary_votes,
			second_votes = this.second_votes
		};
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.term_id);
		os.marshal(this.primary_votes);
		os.marshal(this.second_votes);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		// All three reads are ints, so reordering them without reordering the writes would swap
		// the values silently.
		this.term_id = os.unmarshal_int();
		this.primary_votes = os.unmarshal_int();
		this.second_votes = os.unmarshal_int();
		return os;
	}
}

}
