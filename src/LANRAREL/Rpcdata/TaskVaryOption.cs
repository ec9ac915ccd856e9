/*
 * Pairs two ints, oper and data, written and read in that order. It is the element type of
 * TaskVaryInfo.option, and Clone is a plain value copy.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	public class TaskVaryOption : MarshalData
	{
		public int oper;
		public int data;

		public TaskVaryOption()
		{
			oper = 0;
			data = 0;
		}

		public override Object Clone()
		{
			TaskVaryOption o = new TaskVaryOption();
			o.oper = oper;
			o.data = data;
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
			data = os.unmarshal_int();
			return os;
		}
	}
}
