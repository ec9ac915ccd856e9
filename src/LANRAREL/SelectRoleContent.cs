/*
 * Defines a request and reply pair of Protocol messages. RandomRoleName, type 91, sends one signed
 * byte, gender. RandomRoleName_Re, type 92, answers with a retcode followed by a rolename Octets
 * buffer. Both clone their fields and marshal and unmarshal them in one fixed order.
 */
using LANRAREL.Rpcdata;
using LANRAREL;
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
	public class RandomRoleName : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 91;	// 协议类型
		
		public sbyte gender;
		
		public RandomRoleName() : base(91, 32, 101)
		{
			gender = 0;
		}

		public override object Clone()
		{
			RandomRoleName proto = new RandomRoleName();
			proto.gender = this.gender;
			return proto;
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			// gender is an sbyte, so one signed byte is written, and unmarshal_sbyte reads it back
			// at the same width.
			os.marshal(gender);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			gender = os.unmarshal_sbyte();
			return os;
		}
	}

	public class RandomRoleName_Re : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 92;	// 协议类型
		
		public int retcode;
		public LANRAREL.Common.Octets rolename;
		
		public RandomRoleName_Re() : base(92, 128, 101)
		{
			retcode = 0;
			rolename = new LANRAREL.Common.Octets();
		}

		public override object Clone()
		{
			RandomRoleName_Re proto = new RandomRoleName_Re();
			proto.retcode = this.retcode;
			proto.rolename = (LANRAREL.Common.Octets)this.rolename.Clone();
			return proto;
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(rolename);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			retcode = os.unmarshal_int();
			// retcode is read before rolename, matching the order in marshal. The returned Octets
			// replaces the buffer made in the constructor.
			rolename = os.unmarshal_Octets();
			return os;
		}
	}
}
