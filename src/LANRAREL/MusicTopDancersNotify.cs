/*
 * Defines protocol message 652, which carries a role id, an mp3id, a dance_mode, a vector of
 * MusicTopDancer records and a local session id, serialised in that order.
 */
using System;
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
	//   快舞关卡排行通知
	//   由gamedb->客户端
	public class MusicTopDancersNotify : Protocol
	{
		public const int PROTOCOL_TYPE = 652;

		public long	roleid;
		public int	mp3id;
		public int	dance_mode;
		public RpcDataVector<Rpcdata.MusicTopDancer>	musci_top_dancers;
		public int	localsid;

		public MusicTopDancersNotify() : base(652, 1024, 1)
		{
			roleid = 0L;
			mp3id = 0;
			dance_mode = 0;
			musci_top_dancers = new RpcDataVector<Rpcdata.MusicTopDancer>();
			localsid = 0;
		}

		public override Object Clone()
		{
			MusicTopDancersNotify _v_ = new MusicTopDancersNotify();
			_v_.roleid = this.roleid;
			_v_.mp3id = this.mp3id;
			_v_.dance_mode = this.dance_mode;
			_v_.musci_top_dancers = (RpcDataVector<Rpcdata.MusicTopDancer>)this.musci_top_dancers.Clone();
			_v_.localsid = this.localsid;
			return _v_;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(mp3id);
			os.marshal(dance_mode);
			os.marshal(musci_top_dancers);
			os.marshal(localsid);
			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			roleid = os.unmarshal_long();
			mp3id = os.unmarshal_int();
			dance_mode = os.unmarshal_int();
			// The vector created in the constructor is filled in place and no return value is
			// kept. localsid follows the vector in the stream, so it is read only after all of the
			// vector's entries.
			os.unmarshal(musci_top_dancers);
			localsid = os.unmarshal_int();
			return os;
		}

	}
}
