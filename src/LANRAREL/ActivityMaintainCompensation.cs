/*
 * Records a compensation activity as three ints: id, activity_id and a reward mask. marshal writes
 * them in that order and unmarshal reads them back the same way. Clone copies all three.
 */
using LANRAREL;
using LANRAREL.Common;
namespace LANRAREL
{
namespace Rpcdata
{
/** @class ActivityMaintainCompensation
 */
public class ActivityMaintainCompensation : LANRAREL.Common.MarshalData
{
	public int id;
	public int activity_id;
	/// <summary>
	/// This mask is an int, whereas ActivityContinuousLogin and ActivityMultiDayLogin use a long
	/// mask. Its width on the stream differs accordingly.
	/// </summary>
	public int obtain_reward_mask;
	public ActivityMaintainCompensation()
	{
		this.id = 0;
		this.activity_id = 0;
		this.obtain_reward_mask = 0;
	}

	public override object Clone()
	{
		ActivityMaintainCompensation instance = new ActivityMaintainCompensation();
		instance.id = this.id;
		instance.activity_id = this.activity_id;
		instance.obtain_reward_mask = this.obtain_reward_mask;
		return instance;
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.id);
		os.marshal(this.activity_id);
		os.marshal(this.obtain_reward_mask);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		// The read order id, activity_id, mask mirrors marshal. Reordering either side without the
		// other misassigns values.
		this.id = os.unmarshal_int();
		this.activity_id = os.unmarshal_int();
		this.obtain_reward_mask = os.unmarshal_int();
		return os;
	}
}
}
}
