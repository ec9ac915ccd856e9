/*
 * Command 1098 carries an int team followed by a short value. Because value is 16-bit, marshal's
 * short overload and unmarshal_short must stay paired. Changing the width on one side alone would
 * misalign the stream.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class DanceTeamMutualValueNotify : Command
	{
		public DanceTeamMutualValueNotify() : base(COMMAND_TYPE)
		{
			this.team = 0;
			this.value = 0;
		}
		
		public const int COMMAND_TYPE = 1098;
		
		public int team;
		public short value;

		public override object Clone()
		{
			return new DanceTeamMutualValueNotify
			{
				team = team,
				value = value,
			};
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(team);
			os.marshal(value);
			
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			team = os.unmarshal_int();
			value = os.unmarshal_short();
			
			return os;
		}		
	}
}
