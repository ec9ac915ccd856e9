/*
 * Command 3401 has no payload. marshal and unmarshal return the stream without reading or writing,
 * and Clone constructs a new instance because there are no fields.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class GetAllDanceScoreRecord : Command
	{
		public GetAllDanceScoreRecord() : base(COMMAND_TYPE) {}		
		public const int COMMAND_TYPE = 3401;
		
		public override object Clone()
		{
			GetAllDanceScoreRecord g = new GetAllDanceScoreRecord();
			
			return g;
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			return os;
		}
	}
}
