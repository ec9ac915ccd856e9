/*
 * Request for one page of a role's fans. It carries roleid, the half-open index range [rangestart,
 * rangeend) and a localsid, written and read in that field order.
 */
namespace LANRAREL
{
	public class GetFans : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 316;

		public long roleid;
		public int rangestart; /* start from 0 */
		/// <summary>
		/// For example, rangestart 0 and rangeend 20 asks for indices 0 through 19, which is twenty
		/// entries.
		/// </summary>
		public int rangeend; /* left closed, right opened [rangestart, rangeend) */
		public uint localsid;

		public GetFans() : base(316, 64, 1)
		{
			roleid = 0L;
			rangestart = 0;
			rangeend = 0;
			localsid = 0u;
		}

		public override object Clone()
		{
			return new GetFans{roleid = roleid, rangestart = rangestart, rangeend = rangeend, localsid = localsid};
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(rangestart);
			os.marshal(rangeend);
			os.marshal(localsid);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			roleid = os.unmarshal_long();
			rangestart = os.unmarshal_int();
			rangeend = os.unmarshal_int();
			// localsid is unsigned in this message and is read with unmarshal_uint, which matches
			// the uint that marshal writes.
			localsid = os.unmarshal_uint();
			return os;
		}
	}
}
