/*
 * Command 1402 carries exactly one int, taskid. marshal writes it, unmarshal reads it back, and
 * Clone copies it by value, so the payload holds nothing else.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class DeleteTask : Command
	{
		public DeleteTask() : base(COMMAND_TYPE)
		{
			this.taskid = 0;
		}
		
		public const int COMMAND_TYPE = 1402;
		
		public int taskid;

		public override object Clone()
		{
			return new DeleteTask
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
