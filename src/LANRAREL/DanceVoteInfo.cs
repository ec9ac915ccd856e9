/*
 * Command 1068 carries two LongVector lists, voter and then votee, with no other field between or
 * around them. unmarshal fills both lists through the references the constructor allocated, and
 * Clone clones each list separately.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class DanceVoteInfo : Command
	{
		public DanceVoteInfo() : base(COMMAND_TYPE)
		{
			this.voter = new LongVector();
			this.votee = new LongVector();
		}
		
		public const int COMMAND_TYPE = 1068;
		
		public LongVector voter;
		public LongVector votee;

		public override object Clone()
		{
			return new DanceVoteInfo
			{
				voter = (LongVector)this.voter.Clone(),
				votee = (LongVector)this.votee.Clone(),
			};
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(voter);
			
			os.marshal(votee);
			
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(voter);
			
			os.unmarshal(votee);
			
			return os;
		}		
	}
}
