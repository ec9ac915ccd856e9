/*
 * Carries one activity's charge record: three ints followed by an unsigned accumulate total.
 * marshal writes them in declaration order and unmarshal reads them back in that order. Clone
 * copies all four fields into a fresh instance.
 */
using LANRAREL;
using LANRAREL.Common;
namespace LANRAREL
{
namespace Rpcdata
{
/** @class ActivityAccumulateCharge
 */
public class ActivityAccumulateCharge : LANRAREL.Common.MarshalData
{
	public int id;
	public int activity_id;
	public int obtain_reward_mask;
	/// <summary>
	/// Unsigned, so it ranges from 0 to 4294967295. marshal picks the uint overload for it, and
	/// unmarshal must use unmarshal_uint or every later read falls out of step.
	/// </summary>
	public uint accumulate;
	public ActivityAccumulateCharge()
	{
		this.id = 0;
		this.activity_id = 0;
		this.obtain_reward_mask = 0;
		this.accumulate = 0;
	}

	public override object Clone()
	{
		ActivityAccumulateCharge instance = new ActivityAccumulateCharge();
		instance.id = this.id;
		instance.activity_id = this.activity_id;
		instance.obtain_reward_mask = this.obtain_reward_mask;
		instance.accumulate = this.accumulate;
		return instance;
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.id);
		os.marshal(this.activity_id);
		os.marshal(this.obtain_reward_mask);
		os.marshal(this.accumulate);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		this.id = os.unmarshal_int();
		this.activity_id = os.unmarshal_int();
		this.obtain_reward_mask = os.unmarshal_int();
		this.accumulate = os.unmarshal_uint();
		return os;
	}
}
}
}
