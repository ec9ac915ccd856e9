/*
 * Reply holding a result code, a task id and a TaskReward. The two ints go first, and the reward
 * is written after them through the stream's object overload.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class ObtainTaskReward_Re : Command
	{
		public const int COMMAND_TYPE = 1409;

		public int retcode;
		public int taskid;
		public TaskReward reward;

		public ObtainTaskReward_Re()
			: base(1409)
		{
			retcode = 0;
			taskid = 0;
			reward = new TaskReward();
		}

		public override object Clone()
		{
			return new ObtainTaskReward_Re
				{
					retcode = retcode,
					taskid = taskid,
					reward = (TaskReward)reward.Clone()
				};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(taskid);
			os.marshal(reward);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			retcode = os.unmarshal_int();
			taskid = os.unmarshal_int();
			os.unmarshal(reward);
			return os;
		}
	}
}
