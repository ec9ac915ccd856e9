/*
 * Defines protocol message 1202, which carries a local session id, a role id and a Mail record,
 * written and read in that order.
 */
using System;
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
	//   邮件系统新邮件通知
	//   由gs->gacd
	public class NewMailNotify : Protocol
	{
		public const int PROTOCOL_TYPE = 1202;

		public int	localsid;
		public long	roleid;
		public Rpcdata.Mail	mail;

		public NewMailNotify() : base(1202, 8192, 1)
		{
			localsid = 0;
			roleid = 0L;
			mail = new Rpcdata.Mail();
		}

		public override Object Clone()
		{
			NewMailNotify _v_ = new NewMailNotify();
			_v_.localsid = this.localsid;
			_v_.roleid = this.roleid;
			_v_.mail = (Rpcdata.Mail)this.mail.Clone();
			return _v_;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(localsid);
			os.marshal(roleid);
			os.marshal(mail);
			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			localsid = os.unmarshal_int();
			roleid = os.unmarshal_long();
			// The data is read into the Mail the constructor made rather than assigned from a
			// returned object, so mail must be non-null here.
			os.unmarshal(mail);
			return os;
		}

	}
}
