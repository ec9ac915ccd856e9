/*
 * Reply command 3402 carries an int retcode followed by a vector of MusicScore entries. unmarshal
 * reads retcode and then fills the vector the constructor created in place. Clone copies retcode
 * by value and uses the vector's own Clone for the records.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class GetAllDanceScoreRecord_Re : Command
	{
		public GetAllDanceScoreRecord_Re() : base(COMMAND_TYPE)
		{
			this.retcode = 0;
			this.music_score_records = new RpcDataVector<MusicScore>();
		}
		
		public const int COMMAND_TYPE = 3402;
		
		public int retcode;
		public RpcDataVector<MusicScore> music_score_records;

		public override object Clone()
		{
			return new GetAllDanceScoreRecord_Re
			{
				retcode = retcode,
				music_score_records = (RpcDataVector<MusicScore>)this.music_score_records.Clone(),
			};
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			
			os.marshal(music_score_records);
			
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			retcode = os.unmarshal_int();
			
			os.unmarshal(music_score_records);
			
			return os;
		}		
	}
}
