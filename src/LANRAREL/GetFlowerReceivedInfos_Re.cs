/*
 * Reply to the flower statistics request, holding retcode, the roleid, a GFlowerReceivedInfos
 * record and localsid. marshal and unmarshal handle these fields in that order.
 */
namespace LANRAREL
{
	/// <summary>
	/// 获取赠花统计信息
	/// </summary>
	public class GetFlowerReceivedInfos_Re : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 360;

		public int retcode;
		public long roleid;
		public LANRAREL.Rpcdata.GFlowerReceivedInfos gflower_received_infos;
		public int localsid;

		public GetFlowerReceivedInfos_Re() : base(360, 128, 1)
		{
			retcode = 0;
			roleid = 0L;
			// The record is created up front because unmarshal reads into this existing record
			// instead of replacing it.
			gflower_received_infos = new LANRAREL.Rpcdata.GFlowerReceivedInfos();
			localsid = 0;
		}

		public override object Clone()
		{
			// The copy gets the result of the record's own Clone instead of the same reference as
			// the original.
			return new GetFlowerReceivedInfos_Re{retcode = retcode, roleid = roleid, gflower_received_infos = (LANRAREL.Rpcdata.GFlowerReceivedInfos)gflower_received_infos.Clone(), localsid = localsid};
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(gflower_received_infos);
			os.marshal(localsid);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			retcode = os.unmarshal_int();
			roleid = os.unmarshal_long();
			os.unmarshal(gflower_received_infos);
			localsid = os.unmarshal_int();
			return os;
		}
	}
}
