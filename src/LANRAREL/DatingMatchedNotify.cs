/*
 * Reports a match as protocol type 8614, carrying the partner's role id and player record, a match
 * point, the match and end times, and a session id. The player record is the only nested type.
 * Clone copies it through its own Clone, and unmarshal fills the held instance in place. The other
 * fields are plain ints and a long.
 */
namespace LANRAREL
{
	public class DatingMatchedNotify : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 8614;
		public long match_roleid;
		public Rpcdata.QualifiedPlayer match_roleinfo;
		public int match_point;
		public int matched_time;
		public int end_time;
		public int localsid;

		public DatingMatchedNotify() : base(PROTOCOL_TYPE, 4096, 1)
		{
			match_roleid = 0;
			match_roleinfo = new Rpcdata.QualifiedPlayer();
			match_point = 0;
			matched_time = 0;
			end_time = 0;
			localsid = 0;
		}

		public override object Clone()
		{
			return new DatingMatchedNotify
			{
				match_roleid = match_roleid,
				match_roleinfo = (Rpcdata.QualifiedPlayer)match_roleinfo.Clone(),
				match_point = match_point,
				matched_time = matched_time,
				end_time = end_time,
				localsid = localsid
			};
		}

		public override Common.OctetsStream marshal(Common.OctetsStream os)
		{
			os.marshal(match_roleid);
			os.marshal(match_roleinfo);
			os.marshal(match_point);
			os.marshal(matched_time);
			os.marshal(end_time);
			os.marshal(localsid);
			return os;
		}

		public override Common.OctetsStream unmarshal(Common.OctetsStream os)
		{
			match_roleid = os.unmarshal_long();
			// Filled in place, so match_roleinfo must be non-null before decoding; the constructor
			// creates it.
			os.unmarshal(match_roleinfo);
			match_point = os.unmarshal_int();
			matched_time = os.unmarshal_int();
			end_time = os.unmarshal_int();
			localsid = os.unmarshal_int();
			return os;
		}
	}
}
