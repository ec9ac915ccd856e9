/*
 * Groups three change lists, TaskVaryData active entries, TaskVaryLog history and TaskVaryOption
 * entries, and serialises them in that order. Both marshal and unmarshal act on the existing
 * vectors, which the constructor creates empty, so none of them may be null. Clone clones each
 * vector so the copy shares no list.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	public class TaskVaryInfo : MarshalData
	{
		public RpcDataVector<TaskVaryData> active;
		public RpcDataVector<TaskVaryLog> history;
		public RpcDataVector<TaskVaryOption> option;

		public TaskVaryInfo()
		{
			active = new RpcDataVector<TaskVaryData>();
			history = new RpcDataVector<TaskVaryLog>();
			option = new RpcDataVector<TaskVaryOption>();
		}

		public override Object Clone()
		{
			TaskVaryInfo o = new TaskVaryInfo();
			o.active = (RpcDataVector<TaskVaryData>)active.Clone();
			o.history = (RpcDataVector<TaskVaryLog>)history.Clone();
			o.option = (RpcDataVector<TaskVaryOption>)option.Clone();
			return o;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(active);
			os.marshal(history);
			os.marshal(option);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(active);
			os.unmarshal(history);
			os.unmarshal(option);
			return os;
		}
	}
}
