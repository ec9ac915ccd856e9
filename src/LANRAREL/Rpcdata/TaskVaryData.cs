/*
 * Pairs an int oper with a TaskDataDetail and serialises oper first, then the nested record.
 * unmarshal fills the existing data object and Clone clones it. TaskVaryInfo.active holds these
 * records.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	public class TaskVaryData : MarshalData
	{
		public int oper;
		public TaskDataDetail data;

		public TaskVaryData()
		{
			oper = 0;
			data = new TaskDataDetail();
		}

		public override Object Clone()
		{
			TaskVaryData o = new TaskVaryData();
			o.oper = oper;
			o.data = (TaskDataDetail)data.Clone();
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
