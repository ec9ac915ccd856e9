/*
 * Command 4446 whose only payload is an int retcode, 0 on construction; marshal writes that one
 * int, unmarshal reads it back, and Clone copies it to a new instance.
 */
namespace LANRAREL
{
	//协议类，由gnproto1.2工具自动生成，禁止修改
	public class BabyItemOperate_Re : Command
	{	
		public const int COMMAND_TYPE = 4446;
		public int retcode;
		
		public BabyItemOperate_Re() : base(4446)
		{
			retcode = 0;
		}
		
		public override object Clone()
		{
			return new BabyItemOperate_Re(){retcode = retcode};
		}
		
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(retcode);
			return os;
		}
		
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			retcode = os.unmarshal_int();
			return os;
		}
	}
}
