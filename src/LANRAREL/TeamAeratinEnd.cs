/*
 * Command 1100 has no fields. Its marshal and unmarshal return the stream without reading or
 * writing anything.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class TeamAeratinEnd : Command
	{
		public const int COMMAND_TYPE = 1100;
		
		public TeamAeratinEnd() : base(COMMAND_TYPE) 
		{
		}
		
		public override object Clone()
		{
			TeamAeratinEnd o = new TeamAeratinEnd();
			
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
