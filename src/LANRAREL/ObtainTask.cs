/*
 * Command carrying one task id, sent and read back as a single int. The id stays at 0 until a
 * caller sets it.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	// 执行获得任务
	public class ObtainTask : Command
	{
		public const int COMMAND_TYPE = 1406;

		public int taskid;

		public ObtainTask()
			: base(1406)
		{
			taskid = 0;
		}

		public override object Clone()
		{
			return new ObtainTask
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
