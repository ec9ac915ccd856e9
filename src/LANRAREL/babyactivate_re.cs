/*
 * Command 4423 whose only payload is the int retcode; a fresh instance holds 0, and Clone copies
 * that single value into a new object.
 */
namespace LANRAREL
{
	//协议类，由gnproto1.2工具自动生成，禁止修改
	public class BabyActivate_Re : Command
	{	
		public const int COMMAND_TYPE = 4423;
		public int retcode;
		
		public BabyActivate_Re() : base(4423)
		{
			retcode = 0;
		}
		
		public override object Clone()
		{
			return new BabyActivate_Re(){retcode = retcode};
		}
		
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(retcode);
			return os;
		}
		
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			// Reads exactly one int, matching the single write in marshal.
			retcode = os.unmarshal_int();
			return os;
		}
	}
}
