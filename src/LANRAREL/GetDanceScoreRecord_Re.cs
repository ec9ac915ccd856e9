/*
 * Reply command 3404 carries four ints: retcode, score_record, mp3id and dance_mode, the last two
 * matching the request's fields. All four share one width, so the stream gives no check on their
 * order. marshal and unmarshal must list them identically, or values land in the wrong fields
 * without any error.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class GetDanceScoreRecord_Re : Command
	{
		public GetDanceScoreRecord_Re() : base(COMMAND_TYPE)
		{
			this.retcode = 0;
			this.score_record = 0;
			this.mp3id = 0;
			this.dance_mode = 0;
		}
		
		public const int COMMAND_TYPE = 3404;
		
		public int retcode;
		public int score_record;
		public int mp3id;
		public int dance_mode;

		public override object Clone()
		{
			return new GetDanceScoreRecord_Re
			{
				retcode = retcode,
				score_record = score_record,
				mp3id = mp3id,
				dance_mode = dance_mode,
			};
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(score_record);
			os.marshal(mp3id);
			os.marshal(dance_mode);
			
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			retcode = os.unmarshal_int();
			score_record = os.unmarshal_int();
			mp3id = os.unmarshal_int();
			dance_mode = os.unmarshal_int();
			
			return os;
		}		
	}
}
