/*
 * Carries a debug command as protocol type 10010: a role id, a command id, four double arguments,
 * a byte string argument and a session id. marshal and unmarshal move them in declaration order.
 * Clone gives the copy its own str by cloning it, while the numbers are copied by value.
 */
namespace LANRAREL
{
	public class DebugCommand : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 10010;
		public long roleid;
		public int id;
		public double double0;
		public double double1;
		public double double2;
		public double double3;
		public Common.Octets str;
		public uint localsid;

		public DebugCommand() : base(PROTOCOL_TYPE, 96, 0)
		{
			roleid = 0;
			id = 0;
			double0 = 0;
			double1 = 0;
			double2 = 0;
			double3 = 0;
			str = new Common.Octets();
			localsid = 0;
		}

		public override object Clone()
		{
			return new DebugCommand
			{
				roleid = roleid,
				id = id,
				double0 = double0,
				double1 = double1,
				double2 = double2,
				double3 = double3,
				str = (Common.Octets)str.Clone(),
				localsid = localsid
			};
		}

		public override Common.OctetsStream marshal(Common.OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(id);
			os.marshal(double0);
			os.marshal(double1);
			os.marshal(double2);
			os.marshal(double3);
			os.marshal(str);
			os.marshal(localsid);
			return os;
		}

		public override Common.OctetsStream unmarshal(Common.OctetsStream os)
		{
			roleid = os.unmarshal_long();
			id = os.unmarshal_int();
			double0 = os.unmarshal_double();
			double1 = os.unmarshal_double();
			double2 = os.unmarshal_double();
			double3 = os.unmarshal_double();
			str = os.unmarshal_Octets();
			// localsid comes last here and is read as unsigned, unlike DatingAttend and others
			// that read it as a signed int.
			localsid = os.unmarshal_uint();
			return os;
		}
	}
}
