/*
 * Command 3512 carries a stage id and a multi-stage flag. marshal writes the int and then the
 * sbyte, and unmarshal must read them back in that same order and width.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class StageSelect : Command
	{
		public const int COMMAND_TYPE = 3512;
		
		public int stageid;
		public sbyte isMultiStage;
		
		public StageSelect() : base(COMMAND_TYPE) 
		{
			stageid = 0;
			isMultiStage = 0;
		}
		
		public override object Clone()
		{
			StageSelect o = new StageSelect();
			o.stageid = stageid;
			o.isMultiStage = isMultiStage;
			
			return o;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(stageid);
			os.marshal(isMultiStage);
			
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			// This read order mirrors marshal, and the two must change together.
			stageid = os.unmarshal_int();
			isMultiStage = os.unmarshal_sbyte();
			
			return os;
		}
	}
}
