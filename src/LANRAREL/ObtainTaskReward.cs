/*
 * Carries one task id written as one int. COMMAND_TYPE matches the value given to the base
 * constructor, and both must change together.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	// 领取任务奖励
	public class ObtainTaskReward : Command
	{
		public const int COMMAND_TYPE = 1408;

		public int taskid;

		public ObtainTaskReward()
			: base(1408)
		{
			taskid = 0;
		}

		public override object Clone()
		{
			return new ObtainTaskReward
				{
					taskid = taskid,
				};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(taskid);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			taskid = os.unmarshal_int();
			return os;
		}
	}
}
