using System;
using LANRAREL.Common;

namespace LANRAREL
{
    // Automatically generated.  DO NOT EDIT!
    public class  DanceIndividualRoundScoreNotify : Command
    {
        public  const int    COMMAND_TYPE       = 1096;

		public int round;
		public LANRAREL.Common.LongVector players;
		public LANRAREL.Common.IntVector scores;

        public DanceIndividualRoundScoreNotify() : base(1096) { round = 0;
		players = new LANRAREL.Common.LongVector();
		scores = new LANRAREL.Common.IntVector(); }

        public override Object Clone()
        {
            return new DanceIndividualRoundScoreNotify(){round = round, players = (LANRAREL.Common.LongVector)players.Clone(), scores = (LANRAREL.Common.IntVector)scores.Clone()};
        }

        public override OctetsStream marshal(OctetsStream _os_)
        {	
		_os_.marshal(round);
		_os_.marshal(players);
		_os_.marshal(scores);
		return _os_;
        }
        public override OctetsStream unmarshal(OctetsStream _os_)
        {	
		round = _os_.unmarshal_int();
		_os_.unmarshal(players);
		_os_.unmarshal(scores);
		return _os_;
        }
    }
}
