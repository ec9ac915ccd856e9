using System;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	/// <summary>
	/// History change: an int oper followed by a nested TaskLog, as TaskVaryData does for a task.
	/// </summary>
	public class TaskVaryLog : MarshalData
	{
		public int oper;
		public TaskLog data;

		public TaskVaryLog()
		{
			oper = 0;
			data = new TaskLog();
		}

		public override Object Clone()
		{
			TaskVaryLog o = new TaskVaryLog();
			o.oper = oper;
			o.data = (TaskLog)data.Clone();
			return o;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(oper);
			os.marshal(data);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			oper = os.unmarshal_int();
			os.unmarshal(data);
			return os;
		}
	}
}
