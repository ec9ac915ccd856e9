/*
 * Command 1097 carries an int round and then two IntVectors, teams and scores, written and read in
 * that order. unmarshal fills both vectors through the references the constructor made, and Clone
 * clones each vector separately.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class DanceTeamRoundScoreNotify : Command
	{
		public DanceTeamRoundScoreNotify() : base(COMMAND_TYPE)
		{
			this.round = 0;
			this.teams = new IntVector();
			this.scores = new IntVector();
		}
		
		public const int COMMAND_TYPE = 1097;
		
		public int round;
		public IntVector teams;
		public IntVector scores;

		public override object Clone()
		{
			return new DanceTeamRoundScoreNotify
			{
				round = round,
				teams = (IntVector)this.teams.Clone(),
				scores = (IntVector)this.scores.Clone(),
			};
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(round);
			
			os.marshal(teams);
			
			os.marshal(scores);
			
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			round = os.unmarshal_int();
			
			// scores is read only after teams, matching the order in marshal. Swapping these two
			// calls would load each list into the other field.
			os.unmarshal(teams);
			
			os.unmarshal(scores);
			
			return os;
		}		
	}
}
