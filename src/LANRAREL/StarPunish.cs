/*
 * Command 1074 has no fields. Its marshal and unmarshal leave the stream untouched, so its body is
 * empty.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class StarPunish : Command
	{
		public const int COMMAND_TYPE = 1074;
		
		public StarPunish() : base(COMMAND_TYPE) 
		{
		}
		
		public override object Clone()
		{
			StarPunish o = new StarPunish();
			
			return o;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			
			return os;
		}
	}
}
