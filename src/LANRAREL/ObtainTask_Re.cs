/*
 * Reply with a result code and the task id it concerns, both ints. marshal writes retcode before
 * taskid, and unmarshal must read them in that same order.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	// 任务验证结果
	public class ObtainTask_Re : Command
	{
		public const int COMMAND_TYPE = 1407;

		public int retcode;
		public int taskid;

		public ObtainTask_Re()
			: base(1407)
		{
			retcode = 0;
			taskid = 0;
		}

		public override object Clone()
		{
			return new ObtainTask_Re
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
