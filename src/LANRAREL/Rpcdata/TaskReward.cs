/*
 * Describes what one task grants: experience, money, fixcash, cash, a newtask id, a title, and a
 * list of RewardItem entries. marshal writes the seven ints and then items, and unmarshal reads
 * them in the same order and fills the existing items vector. Clone clones that vector so the copy
 * owns its own list. TaskInfo.rewards holds these records.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	public class TaskReward : MarshalData
	{
		public int taskid;
		public int experience;
		public int money;
		public int fixcash;
		public int cash;
		public int newtask;
		public int title;
		public RpcDataVector<RewardItem> items;

		public TaskReward()
		{
			taskid = 0;
			experience = 0;
			money = 0;
			fixcash = 0;
			cash = 0;
			newtask = 0;
			title = 0;
			items = new RpcDataVector<RewardItem>();
		}

		public override Object Clone()
		{
			TaskReward o = new TaskReward();
			o.taskid = taskid;
			o.experience = experience;
			o.money = money;
			o.fixcash = fixcash;
			o.cash = cash;
			o.newtask = newtask;
			o.title = title;
			o.items = (RpcDataVector<RewardItem>)items.Clone();
			return o;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(taskid);
			os.marshal(experience);
			os.marshal(money);
			os.marshal(fixcash);
			os.marshal(cash);
			os.marshal(newtask);
			os.marshal(title);
			os.marshal(items);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			taskid = os.unmarshal_int();
			experience = os.unmarshal_int();
			money = os.unmarshal_int();
			fixcash = os.unmarshal_int();
			cash = os.unmarshal_int();
			newtask = os.unmarshal_int();
			title = os.unmarshal_int();
			os.unmarshal(items);
			return os;
		}
	}
}
