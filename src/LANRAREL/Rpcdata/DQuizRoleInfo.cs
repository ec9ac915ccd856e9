/*
 * Keeps one role's quiz state: lucky points added and used, the current term id with the role's
 * primary and second votes, the same vote figures for the last term, a short
 * last_term_luckypoint_get, and five reserved longs. None of the fourteen fields is a reference
 * type, so Clone copies each one directly. marshal and unmarshal walk the fields in one fixed
 * order: eight ints, then one short, then the five longs.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
public class DQuizRoleInfo : MarshalData
{
	public int lucky_point_add;
	public int lucky_point_use;
	public int cur_term_id;
	public int mine_primary_votes;
	public int mine_second_votes;
	public int last_term_id;
	public int last_term_mine_primary_votes;
	public int last_term_mine_second_votes;
	/// <summary>
	/// This is the only short field. It is read with unmarshal_short, so its read stays matched to
	/// what marshal writes for a short.
	/// </summary>
	public short last_term_luckypoint_get;
	/// <summary>
	/// The five reserved longs are kept in Clone and in the stream layout, so their positions after
	/// last_term_luckypoint_get stay fixed.
	/// </summary>
	public long reserved1; // 保留字段
	public long reserved2; // 保留字段
	public long reserved3; // 保留字段
	public long reserved4; // 保留字段
	public long reserved5; // 保留字段

	public DQuizRoleInfo()
	{
		lucky_point_add = 0;
		lucky_point_use = 0;
		cur_term_id = 0;
		mine_primary_votes = 0;
		mine_second_votes = 0;
		last_term_id = 0;
		last_term_mine_primary_votes = 0;
		last_term_mine_second_votes = 0;
		last_term_luckypoint_get = 0;
		reserved1 = 0L;
		reserved2 = 0L;
		reserved3 = 0L;
		reserved4 = 0L;
		reserved5 = 0L;
	}

	public override object Clone()
	{
		return new DQuizRoleInfo()
		{
			lucky_point_add = this.lucky_point_add,
			lucky_point_use = this.lucky_point_use,
			cur_term_id = this.cur_term_id,
			mine_primary_votes = this.mine_primary_votes,
			mine_second_votes = this.mine_second_votes,
			last_term_id = this.last_term_id,
			last_term_mine_primary_votes = this.last_term_mine_primary_votes,
			last_term_mine_second_votes = this.last_term_mine_second_votes,
			last_term_luckypoint_get = this.last_term_luckypoint_get,
			reserved1 = this.reserved1,
			reserved2 = this.reserved2,
			reserved3 = this.reserved3,
			reserved4 = this.reserved4,
			reserved5 = this.reserved5
		};
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.lucky_point_add);
		os.marshal(this.lucky_point_use);
		os.marshal(this.cur_term_id);
		os.marshal(this.mine_primary_votes);
		os.marshal(this.mine_second_votes);
		os.marshal(this.last_term_id);
		os.marshal(this.last_term_mine_primary_votes);
		os.marshal(this.last_term_mine_second_votes);
		os.marshal(this.last_term_luckypoint_get);
		os.marshal(this.reserved1);
		os.marshal(this.reserved2);
		os.marshal(this.reserved3);
		os.marshal(this.reserved4);
		os.marshal(this.reserved5);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		// These reads mirror the writes in marshal one for one. Inserting a field means adding it
		// at the same position in both methods.
		this.lucky_point_add = os.unmarshal_int();
		this.lucky_point_use = os.unmarshal_int();
		this.cur_term_id = os.unmarshal_int();
		this.mine_primary_votes = os.unmarshal_int();
		this.mine_second_votes = os.unmarshal_int();
		this.last_term_id = os.unmarshal_int();
		this.last_term_mine_primary_votes = os.unmarshal_int();
		this.last_term_mine_second_votes = os.unmarshal_int();
		this.last_term_luckypoint_get = os.unmarshal_short();
		this.reserved1 = os.unmarshal_long();
		this.reserved2 = os.unmarshal_long();
		this.reserved3 = os.unmarshal_long();
		this.reserved4 = os.unmarshal_long();
		this.reserved5 = os.unmarshal_long();
		return os;
	}
}

}
