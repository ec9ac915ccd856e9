/*
 * Defines protocol message 20, a reply made of a return code, userid Octets and a uint local
 * session id. Here the return code comes first on the wire and localsid comes last, whereas most
 * replies in this set put localsid first.
 */
using System;
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
	//   由Cache->Cache  ARMORY KX系统中帐号交换
	//   档案迁移包(给OPENSERVER的)
	public class MigrateGuest_Re : Protocol
	{
		public const int PROTOCOL_TYPE = 20;

		public int	retcode;
		public Octets	userid;
		public uint	localsid;

		public MigrateGuest_Re() : base(20, 256, 1)
		{
			retcode = 0;
			userid = new Octets();
			localsid = 0;
		}

		public override Object Clone()
		{
			MigrateGuest_Re _v_ = new MigrateGuest_Re();
			_v_.retcode = this.retcode;
			_v_.userid = (Octets)this.userid.Clone();
			_v_.localsid = this.localsid;
			return _v_;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(userid);
			os.marshal(localsid);
			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			retcode = os.unmarshal_int();
			userid = os.unmarshal_Octets();
			localsid = os.unmarshal_uint();
			return os;
		}

	}
}
