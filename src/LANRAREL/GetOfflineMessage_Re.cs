/*
 * Reply returning offline messages as localsid, retcode, roleid and the OfflineMessage vector, in
 * that order in both directions. In this reply localsid is a signed int read with unmarshal_int,
 * and it comes first on the wire.
 */
namespace LANRAREL
{
	/// <summary>
	/// 返回离线消息
	/// </summary>
	public class GetOfflineMessage_Re : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 159;
		
		public int localsid;
		public int retcode;
		public long roleid;
		public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.OfflineMessage> messages;

		public GetOfflineMessage_Re() : base(159, 50000, 1)
		{
			localsid = 0;
			retcode = 0;
			roleid = 0L;
			// The vector exists from construction because unmarshal fills it in place. Clone gives
			// the copy the result of messages.Clone.
			messages = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.OfflineMessage>();
		}

		public override object Clone()
		{
			return new GetOfflineMessage_Re{localsid = localsid, retcode = retcode, roleid = roleid, messages = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.OfflineMessage>)messages.Clone()};
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(localsid);
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(messages);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			localsid = os.unmarshal_int();
			retcode = os.unmarshal_int();
			roleid = os.unmarshal_long();
			os.unmarshal(messages);
			return os;
		}
	}
}
