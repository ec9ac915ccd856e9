/*
 * Carries retcode, roleid, server_id, cash, game_orderid and localsid as protocol 10022. marshal
 * and unmarshal keep this same six-field order.
 */
using LANRAREL.IO;
using LANRAREL.Common;

namespace LANRAREL
{
	public class GameOrderIdNotify : LANRAREL.IO.Protocol
	{
		
		public const int PROTOCOL_TYPE = 10022;
		public int retcode;
		public long roleid;
		public int server_id;
		public int cash;
		public long game_orderid;
		public int localsid;
		
		/// <summary>
		/// The third base argument is 0 here, where every other type in this set passes 1.
		/// </summary>
		public GameOrderIdNotify() : base(10022, 1024, 0)
		{		
			retcode = 0;
			roleid = 0L;
			server_id = 0;
			cash = 0;
			game_orderid = 0L;
			localsid = 0;
		}
		
		public override object Clone()
		{
			return new GameOrderIdNotify(){retcode = retcode, roleid = roleid, server_id = server_id, cash = cash, game_orderid = game_orderid, localsid = localsid};
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(server_id);
			os.marshal(cash);
			os.marshal(game_orderid);
			os.marshal(localsid);
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			retcode = os.unmarshal_int();
			roleid = os.unmarshal_long();
			server_id = os.unmarshal_int();
			cash = os.unmarshal_int();
			// game_orderid is a long read between two ints, so its read must stay unmarshal_long
			// to keep cash and localsid aligned.
			game_orderid = os.unmarshal_long();
			localsid = os.unmarshal_int();
			return os;
		}
	}
}
