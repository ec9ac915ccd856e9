/*
 * Command 1063 carries a long role id followed by five ints: score, powerlevel, powervalue,
 * statusvalue and combo.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class VosPlayerStatusNotify : Command
	{
		public const int COMMAND_TYPE = 1063;
		
		public long roleid;
		public int score;
		public int powerlevel;
		public int powervalue;
		public int statusvalue;
		public int combo;
		
		public VosPlayerStatusNotify() : base(COMMAND_TYPE) 
		{
			roleid = 0;
			score = 0;
			powerlevel = 0;
			powervalue = 0;
			statusvalue = 0;
			combo = 0;
		}
		
		public override object Clone()
		{
			VosPlayerStatusNotify o = new VosPlayerStatusNotify();
			o.roleid = roleid;
			o.score = score;
			o.powerlevel = powerlevel;
			o.powervalue = powervalue;
			o.statusvalue = statusvalue;
			o.combo = combo;
			
			return o;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			// marshal and unmarshal share this order. The five ints all have the same type, so a
			// reorder on one side would still read without error but would put values into the
			// wrong fields.
			os.marshal(roleid);
			os.marshal(score);
			os.marshal(powerlevel);
			os.marshal(powervalue);
			os.marshal(statusvalue);
			os.marshal(combo);
			
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			roleid = os.unmarshal_long();
			score = os.unmarshal_int();
			powerlevel = os.unmarshal_int();
			powervalue = os.unmarshal_int();
			statusvalue = os.unmarshal_int();
			combo = os.unmarshal_int();
			
			return os;
		}
	}
}
