/*
 * Logs one task by taskid with two short values, finish1 and finish2, serialised in that order. It
 * is the element type of TaskInfo.taskhistory, and Clone copies the three values.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	public class TaskLog : MarshalData
	{
		public int taskid;
		/// <summary>
		/// These fields are short, holding -32768..32767, and the short overloads fix their wire
		/// width.
		/// </summary>
		public short finish1;
		public short finish2;

		public TaskLog()
		{
			taskid = 0;
			finish1 = 0;
			finish2 = 0;
		}

		public override Object Clone()
		{
			TaskLog o = new TaskLog();
			o.taskid = taskid;
			o.finish1 = finish1;
			o.finish2 = finish2;
			return o;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(taskid);
			os.marshal(finish1);
			os.marshal(finish2);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			taskid = os.unmarshal_int();
			finish1 = os.unmarshal_short();
			finish2 = os.unmarshal_short();
			return os;
		}
	}
}
