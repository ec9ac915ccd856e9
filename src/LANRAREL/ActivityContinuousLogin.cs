/*
 * Holds a continuous-login record: two int ids, a 64-bit reward mask and an int day count. marshal
 * writes the four fields in declaration order and unmarshal reads them back identically. Clone
 * copies them into a new instance.
 */
using LANRAREL;
using LANRAREL.Common;
namespace LANRAREL
{
namespace Rpcdata
{
/** @class ActivityContinuousLogin
 */
public class ActivityContinuousLogin : LANRAREL.Common.MarshalData
{
	public int id;
	public int activity_id;
	/// <summary>
	/// The mask is a long here, so it goes through the long overload and unmarshal_long. The int
	/// mask in ActivityAccumulateCharge is narrower, so the two layouts cannot be read as each
	/// other.
	/// </summary>
	public long obtain_reward_mask;
	public int login_day_num;
	public ActivityContinuousLogin()
	{
		this.id = 0;
		this.activity_id = 0;
		this.obtain_reward_mask = 0L;
		this.login_day_num = 0;
	}

	public override object Clone()
	{
		ActivityContinuousLogin instance = new ActivityContinuousLogin();
		instance.id = this.id;
		instance.activity_id = this.activity_id;
		instance.obtain_reward_mask = this.obtain_reward_mask;
		instance.login_day_num = this.login_day_num;
		return instance;
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.id);
		os.marshal(this.activity_id);
		os.marshal(this.obtain_reward_mask);
		os.marshal(this.login_day_num);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		this.id = os.unmarshal_int();
		this.activity_id = os.unmarshal_int();
		this.obtain_reward_mask = os.unmarshal_long();
		this.login_day_num = os.unmarshal_int();
		return os;
	}
}
}
}
