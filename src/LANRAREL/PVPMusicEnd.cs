/*
 * Carries a vector of GPKResult entries as its only payload. marshal and unmarshal pass the vector
 * straight to the stream, and unmarshal fills the instance made in the constructor.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class PVPMusicEnd : Command
	{
		public const int COMMAND_TYPE = 3007;

		public RpcDataVector<GPKResult> scorelist;//< PVP本次得分

		public PVPMusicEnd()
			: base(3007)
		{
			scorelist = new RpcDataVector<GPKResult>();
		}

		public override object Clone()
		{
			return new PVPMusicEnd
				{
					scorelist = (RpcDataVector<GPKResult>)scorelist.Clone(),
				};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(scorelist);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(scorelist);
			return os;
		}
	}
}
