/*
 * Command 1092 carries one int team, written and read as a single int. Clone copies it into a new
 * instance.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class TeamAeratinEndNotify : Command
	{
		public const int COMMAND_TYPE = 1092;
		
		public int team;
		
		public TeamAeratinEndNotify() : base(COMMAND_TYPE) 
		{
			team = 0;
		}
		
		public override object Clone()
		{
			TeamAeratinEndNotify o = new TeamAeratinEndNotify();
			o.team = team;
			
			return o;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(team);
			
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			team = os.unmarshal_int();
			
			return os;
		}
	}
}
