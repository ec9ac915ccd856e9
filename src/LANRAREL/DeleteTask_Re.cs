/*
 * Reply command 1403 carries retcode followed by taskid, both ints. The order matters because
 * unmarshal puts the first int into retcode, so swapping the marshal calls would swap the two
 * values on the receiving side.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class DeleteTask_Re : Command
	{
		public DeleteTask_Re() : base(COMMAND_TYPE)
		{
			this.retcode = 0;
			this.taskid = 0;
		}
		
		public const int COMMAND_TYPE = 1403;
		
		public int retcode;
		public int taskid;

		public override object Clone()
		{
			return new DeleteTask_Re
			{
				retcode = retcode,
				taskid = taskid,
			};
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(taskid);
			
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			retcode = os.unmarshal_int();
			taskid = os.unmarshal_int();
			
			return os;
		}		
	}
}
