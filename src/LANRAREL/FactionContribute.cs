/*
 * Command 1303 carries a single int, contribute. marshal writes it, unmarshal reads it back into
 * the same field, and Clone copies it by value, so the payload holds nothing else.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class FactionContribute : Command
	{
		public FactionContribute() : base(COMMAND_TYPE)
		{
			this.contribute = 0;
		}
		
		public const int COMMAND_TYPE = 1303;
		
		public int contribute;

		public override object Clone()
		{
			return new FactionContribute
			{
				contribute = contribute,
			};
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(contribute);
			
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			contribute = os.unmarshal_int();
			
			return os;
		}		
	}
}
