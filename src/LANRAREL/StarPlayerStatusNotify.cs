/*
 * Command 1072 carries a role id and three float values: score, blood and combo. marshal writes
 * the long and then the three floats, and unmarshal reads them in the same order. Reordering only
 * one side would break the layout.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class StarPlayerStatusNotify : Command
	{
		public const int COMMAND_TYPE = 1072;
		
		public long roleid;
		public float score;
		public float blood;
		public float combo;
		
		public StarPlayerStatusNotify() : base(COMMAND_TYPE) 
		{
			roleid = 0;
			score = 0;
			blood = 0;
			combo = 0;
		}
		
		public override object Clone()
		{
			StarPlayerStatusNotify o = new StarPlayerStatusNotify();
			o.roleid = roleid;
			o.score = score;
			o.blood = blood;
			o.combo = combo;
			
			return o;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(score);
			os.marshal(blood);
			os.marshal(combo);
			
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			roleid = os.unmarshal_long();
			score = os.unmarshal_float();
			blood = os.unmarshal_float();
			combo = os.unmarshal_float();
			
			return os;
		}
	}
}
