/*
 * Carries a room invite as protocol type 8619 with just a role id and a session id, a long
 * followed by an int in both marshal and unmarshal. Type 8620 carries the same two fields after a
 * result code.
 */
namespace LANRAREL
{
	public class DatingRoomInvite : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 8619;
		public long roleid;
		public int localsid;

		public DatingRoomInvite() : base(PROTOCOL_TYPE, 4096, 1)
		{
			roleid = 0;
			localsid = 0;
		}

		public override object Clone()
		{
			return new DatingRoomInvite
			{
				roleid = roleid,
				localsid = localsid
			};
		}

		public override Common.OctetsStream marshal(Common.OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(localsid);
			return os;
		}

		public override Common.OctetsStream unmarshal(Common.OctetsStream os)
		{
			roleid = os.unmarshal_long();
			localsid = os.unmarshal_int();
			return os;
		}
	}
}
