/*
 * Packs three ints into one record that travels through an OctetsStream. marshal writes
 * login_status, reward_status and day in that order, and unmarshal reads them back in the same
 * order. Clone returns a new instance that holds the same three values.
 */
using LANRAREL;
using LANRAREL.Common;
namespace LANRAREL
{
namespace Rpcdata
{
/** @class AccumulateLoginStatus
 */
public class AccumulateLoginStatus : LANRAREL.Common.MarshalData
{
	public int login_status;
	public int reward_status;
	public int day;
	public AccumulateLoginStatus()
	{
		this.login_status = 0;
		this.reward_status = 0;
		this.day = 0;
	}

	public override object Clone()
	{
		AccumulateLoginStatus instance = new AccumulateLoginStatus();
		instance.login_status = this.login_status;
		instance.reward_status = this.reward_status;
		instance.day = this.day;
		return instance;
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.login_status);
		os.marshal(this.reward_status);
		os.marshal(this.day);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		// Reads must match marshal in both order and int type, because the stream has no field
		// names. Swapping two of these lines would quietly put one field's value into another.
		this.login_status = os.unmarshal_int();
		this.reward_status = os.unmarshal_int();
		this.day = os.unmarshal_int();
		return os;
	}
}
}
}
