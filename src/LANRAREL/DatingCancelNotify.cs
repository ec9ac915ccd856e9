/*
 * Notifies a role that a dating pairing was cancelled, as protocol type 8617. It names who
 * cancelled, by id and by name bytes, and which role is told. marshal and unmarshal share one
 * field order, with the name buffer sitting between the two role ids.
 */
namespace LANRAREL
{
	public class DatingCancelNotify : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 8617;
		public int cancel_type;
		public long cancelby_roleid;
		public Common.Octets cancelby_rolename;
		public long notify_roleid;
		public int localsid;

		public DatingCancelNotify() : base(PROTOCOL_TYPE, 4096, 1)
		{
			cancel_type = 0;
			cancelby_roleid = 0;
			cancelby_rolename = new Common.Octets();
			notify_roleid = 0;
			localsid = 0;
		}

		public override object Clone()
		{
			return new DatingCancelNotify
			{
				cancel_type = cancel_type,
				cancelby_roleid = cancelby_roleid,
				cancelby_rolename = (Common.Octets)cancelby_rolename.Clone(),
				notify_roleid = notify_roleid,
				localsid = localsid
			};
		}

		public override Common.OctetsStream marshal(Common.OctetsStream os)
		{
			os.marshal(cancel_type);
			os.marshal(cancelby_roleid);
			os.marshal(cancelby_rolename);
			os.marshal(notify_roleid);
			os.marshal(localsid);
			return os;
		}

		public override Common.OctetsStream unmarshal(Common.OctetsStream os)
		{
			cancel_type = os.unmarshal_int();
			cancelby_roleid = os.unmarshal_long();
			// The name field is given a newly read buffer rather than being filled in place, and
			// this line leaves the old buffer object as it was.
			cancelby_rolename = os.unmarshal_Octets();
			notify_roleid = os.unmarshal_long();
			localsid = os.unmarshal_int();
			return os;
		}
	}
}
