/*
 * Command 1081 carries a round byte and an IntVector of scores. The vector goes through its own
 * count-prefixed marshalling.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class StarLoverRoundWinnerNotify : Command
	{
		public const int COMMAND_TYPE = 1081;
		
		public byte round;
		public IntVector scores;
		
		public StarLoverRoundWinnerNotify() : base(COMMAND_TYPE) 
		{
			round = 0;
			scores = new IntVector();
		}
		
		public override object Clone()
		{
			StarLoverRoundWinnerNotify o = new StarLoverRoundWinnerNotify();
			o.round = round;
			// Cloning the vector means the copy does not share its list with the source.
			o.scores = (IntVector)scores.Clone();
			
			return o;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(round);
			os.marshal(scores);
			
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			round = os.unmarshal_byte();
			// This fills the existing scores vector in place and adds to whatever it already
			// holds.
			os.unmarshal(scores);
			
			return os;
		}
	}
}
