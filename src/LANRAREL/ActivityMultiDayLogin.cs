/*
 * Holds a multi-day login record: two int ids, a long reward mask and a one-byte day count. The
 * fields are serialized in declaration order and read back in that order. Clone copies the four
 * values.
 */
using LANRAREL;
using LANRAREL.Common;
namespace LANRAREL
{
namespace Rpcdata
{
/** @class ActivityMultiDayLogin
 */
public class ActivityMultiDayLogin : LANRAREL.Common.MarshalData
{
	public int id;
	public int activity_id;
	public long obtain_reward_mask;
	/// <summary>
	/// A byte, so it ranges from 0 to 255. Storing a larger int needs an explicit cast, and an
	/// unchecked cast wraps (256 becomes 0).
	/// </summary>
	public byte login_day_num;
	public ActivityMultiDayLogin()
	{
		this.id = 0;
		this.activity_id = 0;
		this.obtain_reward_mask = 0L;
		this.login_day_num = 0;
	}

	public override object Clone()
	{
		ActivityMultiDayLogin instance = new ActivityMultiDayLogin();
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
		// Must stay unmarshal_byte to match the byte overload chosen by marshal.
		// ActivityContinuousLogin keeps its day count as an int instead.
		this.login_day_num = os.unmarshal_byte();
		return os;
	}
}
}
}
