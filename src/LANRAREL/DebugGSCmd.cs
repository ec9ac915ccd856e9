/*
 * Command 10000 carries an int id, four doubles and an Octets payload named str. marshal and
 * unmarshal walk these fields in declaration order, and the four middle values must be read with
 * unmarshal_double to keep the stream aligned for str.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class DebugGSCmd : Command
	{
		public DebugGSCmd() : base(COMMAND_TYPE)
		{
			this.id = 0;
			this.double0 = 0;
			this.double1 = 0;
			this.double2 = 0;
			this.double3 = 0;
			this.str = new Octets();
		}
		
		public const int COMMAND_TYPE = 10000;
		
		public int id;
		public double double0;
		public double double1;
		public double double2;
		public double double3;
		public Octets str;

		public override object Clone()
		{
			return new DebugGSCmd
			{
				id = id,
				double0 = double0,
				double1 = double1,
				double2 = double2,
				double3 = double3,
				str = (Octets)this.str.Clone(),
			};
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(id);
			os.marshal(double0);
			os.marshal(double1);
			os.marshal(double2);
			os.marshal(double3);
			
			os.marshal(str);
			
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			id = os.unmarshal_int();
			double0 = os.unmarshal_double();
			double1 = os.unmarshal_double();
			double2 = os.unmarshal_double();
			double3 = os.unmarshal_double();
			
			// Unlike vector fields, str is reassigned to the object that unmarshal_Octets returns,
			// so the empty Octets set in the constructor is replaced here.
			str = os.unmarshal_Octets();
			
			return os;
		}		
	}
}
