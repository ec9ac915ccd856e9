/*
 * Holds a progress vector of ints followed by two int masks. marshal writes the vector first, then
 * finish_mask, then obtain_reward_mask, and unmarshal consumes them in that order. Clone gives the
 * copy its own vector taken from IntVector.Clone.
 */
using LANRAREL;
using LANRAREL.Common;
namespace LANRAREL
{
namespace Rpcdata
{
/** @class ActivityOpenServer
 */
public class ActivityOpenServer : LANRAREL.Common.MarshalData
{
	public LANRAREL.Common.IntVector finish_progress;
	public int finish_mask;
	public int obtain_reward_mask;
	public ActivityOpenServer()
	{
		// The vector is created here because unmarshal fills the existing object in place rather
		// than assigning a new one.
		this.finish_progress = new LANRAREL.Common.IntVector();
		this.finish_mask = 0;
		this.obtain_reward_mask = 0;
	}

	public override object Clone()
	{
		ActivityOpenServer instance = new ActivityOpenServer();
		// Assigning the vector reference directly would make the clone and the original share one
		// list. Using its Clone avoids that.
		instance.finish_progress = (LANRAREL.Common.IntVector)(this.finish_progress.Clone());
		instance.finish_mask = this.finish_mask;
		instance.obtain_reward_mask = this.obtain_reward_mask;
		return instance;
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.finish_progress);
		os.marshal(this.finish_mask);
		os.marshal(this.obtain_reward_mask);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		// The stream writes into the vector already held by the field. That is why the field must
		// be non-null before unmarshal is called.
		os.unmarshal(this.finish_progress);
		this.finish_mask = os.unmarshal_int();
		this.obtain_reward_mask = os.unmarshal_int();
		return os;
	}
}
}
}
