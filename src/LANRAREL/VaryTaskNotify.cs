/*
 * Command 1405 wraps one TaskDataDetail, which the stream marshals and unmarshals as a whole. The
 * constructor creates it so that unmarshal has an object to fill.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class VaryTaskNotify : Command
	{
		public const int COMMAND_TYPE = 1405;
		
		public TaskDataDetail vary;
		
		public VaryTaskNotify() : base(COMMAND_TYPE) 
		{
			vary = new TaskDataDetail();
		}
		
		public override object Clone()
		{
			VaryTaskNotify o = new VaryTaskNotify();
			o.vary = (TaskDataDetail)vary.Clone();
			
			return o;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(vary);
			
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(vary);
			
			return os;
		}
	}
}
