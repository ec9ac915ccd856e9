/*
 * Command 1080 carries an int round, a LongVector of players and an IntVector of scores, and each
 * vector is count-prefixed. Both sides handle the two vectors in the same order.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class StarRoundWinnerNotify : Command
	{
		public const int COMMAND_TYPE = 1080;
		
		public int round;
		public LongVector players;
		public IntVector scores;
		
		public StarRoundWinnerNotify() : base(COMMAND_TYPE) 
		{
			round = 0;
			players = new LongVector();
			scores = new IntVector();
		}
		
		public override object Clone()
		{
			StarRoundWinnerNotify o = new StarRoundWinnerNotify();
			o.round = round;
			// Both vectors are cloned, so the copy shares no list with the source.
			o.players = (LongVector)players.Clone();
			o.scores = (IntVector)scores.Clone();
			
			return o;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(round);
			os.marshal(players);
			os.marshal(scores);
			
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			round = os.unmarshal_int();
			// The vectors are filled in place and are added to their existing contents.
			os.unmarshal(players);
			os.unmarshal(scores);
			
			return os;
		}
	}
}
