/*
 * Bundles a role's task state: two ints (nextrefresh, nextupdaterandom), the active TaskDataDetail
 * list, TaskLog history, an IntVector of options and the TaskReward list. marshal writes the two
 * ints and then each collection in turn, and unmarshal reads them back in that order into the
 * existing collection objects. Clone clones every collection, so the copy can be changed without
 * touching the original lists.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	public class TaskInfo : MarshalData
	{
		public int nextrefresh;
		public int nextupdaterandom;
		public RpcDataVector<TaskDataDetail> activelist;
		public RpcDataVector<TaskLog> taskhistory;
		public IntVector optionlist;
		public RpcDataVector<TaskReward> rewards;

		public TaskInfo()
		{
			nextrefresh = 0;
			nextupdaterandom = 0;
			activelist = new RpcDataVector<TaskDataDetail>();
			taskhistory = new RpcDataVector<TaskLog>();
			optionlist = new IntVector();
			rewards = new RpcDataVector<TaskReward>();
		}

		public override Object Clone()
		{
			TaskInfo o = new TaskInfo();
			o.nextrefresh = nextrefresh;
			o.nextupdaterandom = nextupdaterandom;
			o.activelist = (RpcDataVector<TaskDataDetail>)activelist.Clone();
			o.taskhistory = (RpcDataVector<TaskLog>)taskhistory.Clone();
			o.optionlist = (IntVector)optionlist.Clone();
			o.rewards = (RpcDataVector<TaskReward>)rewards.Clone();
			return o;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(nextrefresh);
			os.marshal(nextupdaterandom);
			os.marshal(activelist);
			os.marshal(taskhistory);
			os.marshal(optionlist);
			os.marshal(rewards);
			return os;
		}

		/// <summary>
		/// The four collections are not reassigned here, so each must already exist; the
		/// constructor creates them empty.
		/// </summary>
		public override OctetsStream unmarshal(OctetsStream os)
		{
			nextrefresh = os.unmarshal_int();
			nextupdaterandom = os.unmarshal_int();
			os.unmarshal(activelist);
			os.unmarshal(taskhistory);
			os.unmarshal(optionlist);
			os.unmarshal(rewards);
			return os;
		}
	}
}
