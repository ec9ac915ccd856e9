/*
 * Defines protocol message 163, which returns a return code, a role id and a vector of
 * OfflineMessage records, tagged with a local session id. The fields are written and read in the
 * order localsid, retcode, roleid, messages.
 */
using System;
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
	//   聊天服务器返回离线聊天信息
	//   由聊天服务器->网关
	public class MessageGetOffline_Re : Protocol
	{
		public const int PROTOCOL_TYPE = 163;

		public int	localsid;
		public int	retcode;//   操作返回码,非0表示处理失败
		public long	roleid;
		public RpcDataVector<Rpcdata.OfflineMessage>	messages;//   离线消息

		public MessageGetOffline_Re() : base(163, 50000, 1)
		{
			localsid = 0;
			retcode = 0;
			roleid = 0L;
			messages = new RpcDataVector<Rpcdata.OfflineMessage>();
		}

		public override Object Clone()
		{
			MessageGetOffline_Re _v_ = new MessageGetOffline_Re();
			_v_.localsid = this.localsid;
			_v_.retcode = this.retcode;
			_v_.roleid = this.roleid;
			// The vector is copied through its own Clone rather than assigned by reference.
			_v_.messages = (RpcDataVector<Rpcdata.OfflineMessage>)this.messages.Clone();
			return _v_;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(localsid);
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(messages);
			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			localsid = os.unmarshal_int();
			retcode = os.unmarshal_int();
			roleid = os.unmarshal_long();
			// The data is read into the vector the constructor created, and the call's return is
			// not kept, so messages must already hold an instance here.
			os.unmarshal(messages);
			return os;
		}

	}
}
