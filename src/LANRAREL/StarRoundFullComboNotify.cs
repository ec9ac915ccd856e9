/*
 * Command 1079 carries a single role id, written and read as one long. Clone copies it into a new
 * instance.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class StarRoundFullComboNotify : Command
	{
		public const int COMMAND_TYPE = 1079;
		
		public long roleid;
		
		public StarRoundFullComboNotify() : base(COMMAND_TYPE) 
		{
			roleid = 0;
		}
		
		public override object Clone()
		{
			StarRoundFullComboNotify o = new StarRoundFullComboNotify();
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
