/*
 * Reply carrying localsid first, then retcode, target_roleid and a LoverShare record. In this
 * message localsid leads the wire layout, so marshal and unmarshal must both start with it.
 */
namespace LANRAREL
{
	public class GetLoverShare_Re : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 4505;

		public int localsid;
		public int retcode;
		public long target_roleid;
		public LANRAREL.Rpcdata.LoverShare share;

		public GetLoverShare_Re() : base(4505, 50000, 1)
		{
			localsid = 0;
			retcode = 0;
			target_roleid = 0L;
			share = new LANRAREL.Rpcdata.LoverShare();
		}

		public override object Clone()
		{
			return new GetLoverShare_Re{localsid = localsid, retcode = retcode, target_roleid = target_roleid, share = (LANRAREL.Rpcdata.LoverShare)share.Clone()};
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(localsid);
			os.marshal(retcode);
			os.marshal(target_roleid);
			os.marshal(share);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			localsid = os.unmarshal_int();
			retcode = os.unmarshal_int();
			target_roleid = os.unmarshal_long();
			// share is read into the record made by the constructor; the field is not reassigned.
			os.unmarshal(share);
			return os;
		}
	}
}
