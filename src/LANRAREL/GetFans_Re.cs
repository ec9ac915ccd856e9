/*
 * Reply to a fans page request. It echoes the requested range, gives total_count for all fans and
 * not only this slice, carries the fans vector for the slice and returns localsid. Fields travel
 * in the order rangestart, rangeend, total_count, fans, localsid; for example, rangeend 20 with
 * total_count 45 means entries 20 to 44 lie beyond this page.
 */
namespace LANRAREL
{
	public class GetFans_Re : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 317;
		
		public int rangestart; /* start from 0 */
		public int rangeend; /* left closed, right opened [rangestart, rangeend) */
		public int total_count; /* count of all fans */
		public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.GFanInfo> fans;
		public uint localsid;

		public GetFans_Re() : base(317, 131072, 1)
		{
			rangestart = 0;
			rangeend = 0;
			total_count = 0;
			fans = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.GFanInfo>();
			localsid = 0u;
		}

		public override object Clone()
		{
			return new GetFans_Re{rangestart = rangestart, rangeend = rangeend, total_count = total_count, fans = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.GFanInfo>)fans.Clone(), localsid = localsid};
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(rangestart);
			os.marshal(rangeend);
			os.marshal(total_count);
			os.marshal(fans);
			os.marshal(localsid);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			rangestart = os.unmarshal_int();
			rangeend = os.unmarshal_int();
			total_count = os.unmarshal_int();
			// The fans vector is filled in place, so it must be the non-null instance the
			// constructor creates. localsid follows it on the wire and is read only after the
			// whole vector.
			os.unmarshal(fans);
			localsid = os.unmarshal_uint();
			return os;
		}
	}
}
