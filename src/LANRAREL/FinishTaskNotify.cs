/*
 * Command 1404 carries one TaskReward. marshal passes the whole reward to the stream, and
 * unmarshal fills the reward instance the constructor created rather than assigning a new one.
 * Clone uses TaskReward's own Clone.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class FinishTaskNotify : Command
	{
		public FinishTaskNotify() : base(COMMAND_TYPE)
		{
			this.reward = new TaskReward();
		}
		
		public const int COMMAND_TYPE = 1404;
		
		public TaskReward reward;

		public override object Clone()
		{
			return new FinishTaskNotify
			{
				reward = (TaskReward)this.reward.Clone(),
			};
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(reward);
			
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(reward);
			
			return os;
		}		
	}
}
