/*
 * Command 1411 carries an RpcDataVector of TaskLog entries, which is handed whole to the stream
 * for marshalling and unmarshalling.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class TaskHistoryNotify : Command
	{
		public const int COMMAND_TYPE = 1411;
		
		public RpcDataVector<TaskLog> history;
		
		public TaskHistoryNotify() : base(COMMAND_TYPE) 
		{
			history = new RpcDataVector<TaskLog>();
		}
		
		public override object Clone()
		{
			TaskHistoryNotify o = new TaskHistoryNotify();
			o.history = (RpcDataVector<TaskLog>)history.Clone();
			
			return o;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(history);
			
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			// This unmarshals into the vector the constructor created rather than into a new one.
			os.unmarshal(history);
			
			return os;
		}
	}
}
