/*
 * Four fields are copied, written and read in one fixed order: id, activity_id and
 * obtain_reward_mask as ints, then accumulate as a uint. marshal and unmarshal must keep that
 * order and those widths, or each later field is read from the wrong bytes.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	/// <summary>
	/// Consumption counterpart of ActivityAccumulateCharge, with the same fields.
	/// </summary>
	public class ActivityAccumulateComsume : MarshalData
	{
		public int id;
		public int activity_id;
		public int obtain_reward_mask;
		public uint accumulate;

		public ActivityAccumulateComsume()
		{
			id = 0;
			activity_id = 0;
			obtain_reward_mask = 0;
			accumulate = 0;
		}

		/// <summary>
		/// All four fields are value types, so the copy shares nothing with the original.
		/// </summary>
		public override Object Clone()
		{
			ActivityAccumulateComsume o = new ActivityAccumulateComsume();
			o.id = id;
			o.activity_id = activity_id;
			o.obtain_reward_mask = obtain_reward_mask;
			o.accumulate = accumulate;
			return o;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(id);
			os.marshal(activity_id);
			os.marshal(obtain_reward_mask);
			os.marshal(accumulate);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			id = os.unmarshal_int();
			activity_id = os.unmarshal_int();
			obtain_reward_mask = os.unmarshal_int();
			// Read as unsigned to match the uint that marshal writes.
			accumulate = os.unmarshal_uint();
			return os;
		}
	}
}
