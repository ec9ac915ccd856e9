/*
 * Carries two byte flags and two vectors describing a child's work state, and converts them to and
 * from an OctetsStream. unmarshal has to read the fields in exactly the order that marshal writes
 * them.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
public class CBabyStage4ExtraInfo : MarshalData
{
	public byte in_work; // 是否处于打工状态
	public byte has_reward; // 是不有任务奖励
	public LANRAREL.Common.IntVector work_exps; // 孩子工作经验数组
	public LANRAREL.Common.ShortVector work_levels; // 孩子工作等级数组

	public CBabyStage4ExtraInfo()
	{
		in_work = 0;
		has_reward = 0;
		work_exps = new LANRAREL.Common.IntVector();
		work_levels = new LANRAREL.Common.ShortVector();
	}

	/// <summary>
	/// Builds a new instance whose vectors come from each vector's own Clone instead of reusing the
	/// same references. The two bytes are copied directly.
	/// </summary>
	public override object Clone()
	{
		return new CBabyStage4ExtraInfo()
		{
			in_work = this.in_work,
			has_reward = this.has_reward,
			work_exps = (LANRAREL.Common.IntVector)this.work_exps.Clone(),
			work_levels = (LANRAREL.Common.ShortVector)this.work_levels.Clone()
		};
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.in_work);
		os.marshal(this.has_reward);
		os.marshal(this.work_exps);
		os.marshal(this.work_levels);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		this.in_work = os.unmarshal_byte();
		this.has_reward = os.unmarshal_byte();
		// The vectors are read into the instances made by the constructor or by Clone, not
		// replaced by a returned value.
		os.unmarshal(this.work_exps);
		os.unmarshal(this.work_levels);
		return os;
	}
}

}
