/*
 * Command 3403 carries two ints, mp3id and dance_mode, which marshal writes and unmarshal reads in
 * that order. Because both are ints, swapping the calls on one side would silently exchange the
 * values rather than fail.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class GetDanceScoreRecord : Command
	{
		public GetDanceScoreRecord() : base(COMMAND_TYPE)
		{
			this.mp3id = 0;
			this.dance_mode = 0;
		}
		
		public const int COMMAND_TYPE = 3403;
		
		public int mp3id;
		public int dance_mode;

		public override object Clone()
		{
			return new GetDanceScoreRecord
			{
				mp3id = mp3id,
				dance_mode = dance_mode,
			};
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(mp3id);
			os.marshal(dance_mode);
			
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			mp3id = os.unmarshal_int();
			dance_mode = os.unmarshal_int();
			
			return os;
		}		
	}
}
