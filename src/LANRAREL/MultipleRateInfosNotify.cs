/*
 * Defines protocol message 10005, which carries a role id, a vector of MultipleRateInfo records
 * and a uint local session id, in that order on the wire. unmarshal fills the constructor's vector
 * in place and then reads localsid after it.
 */
using System;
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
	//   gamedbd->gacd(点到为止)
	//   通知角色某个时段的活动倍率
	public class MultipleRateInfosNotify : Protocol
	{
		public const int PROTOCOL_TYPE = 10005;//multiple rates

		public long	roleid;
		public RpcDataVector<Rpcdata.MultipleRateInfo>	multi_rate_infos;
		public uint	localsid;

		/// <summary>
		/// The size limit leaves room for the vector's entries, 14 bytes each.
		/// </summary>
		public MultipleRateInfosNotify() : base(10005, 1024, 0)
		{
			roleid = 0L;
			multi_rate_infos = new RpcDataVector<Rpcdata.MultipleRateInfo>();
			localsid = 0;
		}

		public override Object Clone()
		{
			MultipleRateInfosNotify _v_ = new MultipleRateInfosNotify();
			_v_.roleid = this.roleid;
			// The vector is copied through its own Clone and cast back to
			// RpcDataVector<Rpcdata.MultipleRateInfo>, not assigned by reference.
			_v_.multi_rate_infos = (RpcDataVector<Rpcdata.MultipleRateInfo>)this.multi_rate_infos.Clone();
			_v_.localsid = this.localsid;
			return _v_;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(multi_rate_infos);
			os.marshal(localsid);
			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			roleid = os.unmarshal_long();
			os.unmarshal(multi_rate_infos);
			localsid = os.unmarshal_uint();
			return os;
		}

	}
}
