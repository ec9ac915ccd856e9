/*
 * Holds the progress of one task as five ints (taskid, status, expire_time, repeat_count, number)
 * and serialises them in declaration order. Clone copies values only. TaskInfo.activelist holds
 * these records and TaskVaryData carries one as its payload, so changing this layout changes both
 * of those records too.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	public class TaskDataDetail : MarshalData
	{
		public int taskid;
		public int status;
		public int expire_time;
		public int repeat_count;
		public int number;

		public TaskDataDetail()
		{
			taskid = 0;
			status = 0;
			expire_time = 0;
			repeat_count = 0;
			number = 0;
		}

		public override Object Clone()
		{
			TaskDataDetail o = new TaskDataDetail();
			o.taskid = taskid;
			o.status = status;
			o.expire_time = expire_time;
			o.repeat_count = repeat_count;
			o.number = number;
			return o;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(taskid);
			os.marshal(status);
			os.marshal(expire_time);
			os.marshal(repeat_count);
			os.marshal(number);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			taskid = os.unmarshal_int();
			status = os.unmarshal_int();
			expire_time = os.unmarshal_int();
			repeat_count = os.unmarshal_int();
			number = os.unmarshal_int();
			return os;
		}
	}
}
