/*
 * Command 1075 carries a single role id, written and read as one long. Clone copies it into a new
 * instance.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class StarPunishNotify : Command
	{
		public const int COMMAND_TYPE = 1075;
		
		public long roleid;
		
		public StarPunishNotify() : base(COMMAND_TYPE) 
		{
			roleid = 0;
		}
		
		public override object Clone()
		{
			StarPunishNotify o = new StarPunishNotify();
			o.roleid = roleid;
			
			return o;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			roleid = os.unmarshal_long();
			
			return os;
		}
	}
}
