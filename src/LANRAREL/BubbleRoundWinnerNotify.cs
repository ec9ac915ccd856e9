/*
 * Notification of type 1087 for a round, holding the round number, then a long vector of players
 * and an int vector of scores. Both vectors are filled in place by unmarshal and cloned separately
 * in Clone. Nothing here checks that the two vectors have the same length.
 */
using LANRAREL.Common;

namespace LANRAREL
{
	////\file AUTO GENERATED, DO NOT MODIFY!

	////\brief 泡泡龙渲染整轮的获胜者
	public class BubbleRoundWinnerNotify : Command
	{
		public int         round;	////< 本轮轮次
		public LongVector  players;	////< 本轮比赛的玩家
		public IntVector   scores;	////< 本轮比赛的玩家所获得的分数

		public const int COMMAND_TYPE = 1087;
		public BubbleRoundWinnerNotify()
			: base( COMMAND_TYPE )
		{
			round = 0;
			players = new LongVector();
			scores = new IntVector();
		}
		public override object Clone()
		{
			return new BubbleRoundWinnerNotify( ) { round = this.round, players = (LongVector)this.players.Clone(), scores = (IntVector)this.scores.Clone(), };
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal( round );
			os.marshal(players);
			os.marshal(scores);
			return os;
		}
		public override OctetsStream unmarshal( OctetsStream os )
		{
			round = os.unmarshal_int( );
			os.unmarshal(players);
			os.unmarshal(scores);
			return os;
		}
	}
}
