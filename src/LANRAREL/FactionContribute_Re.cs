/*
 * Reply command 1304 carries retcode and then contribute, both ints. unmarshal assigns the first
 * int it reads to retcode, so the two marshal calls must keep this order or the receiver would
 * swap the values.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class FactionContribute_Re : Command
	{
		public FactionContribute_Re() : base(COMMAND_TYPE)
		{
			this.retcode = 0;
			this.contribute = 0;
		}
		
		public const int COMMAND_TYPE = 1304;
		
		public int retcode;
		public int contribute;

		public override object Clone()
		{
			return new FactionContribute_Re
			{
				retcode = retcode,
				contribute = contribute,
			};
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			
			os.marshal(contribute);
			
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			retcode = os.unmarshal_int();
			contribute = os.unmarshal_int();
			
			return os;
		}		
	}
}
