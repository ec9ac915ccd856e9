/*
 * Command 1082 carries a byte team and a short mutual value. Both are written and read back in
 * that order, and Clone copies both fields into a new instance.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class StarLoverMutualNotify : Command
	{
		public const int COMMAND_TYPE = 1082;
		
		public byte team;
		public short mutualvalue;
		
		public StarLoverMutualNotify() : base(COMMAND_TYPE) 
		{
			team = 0;
			mutualvalue = 0;
		}
		
		public override object Clone()
		{
			StarLoverMutualNotify o = new StarLoverMutualNotify();
			o.team = team;
			o.mutualvalue = mutualvalue;
			
			return o;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(team);
			os.marshal(mutualvalue);
			
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			team = os.unmarshal_byte();
			mutualvalue = os.unmarshal_short();
			
			return os;
		}
	}
}
