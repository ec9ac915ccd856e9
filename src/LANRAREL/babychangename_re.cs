/*
 * Command 4409 carrying an int retcode followed by a 64-bit babyid, both 0 on construction;
 * marshal writes them in that order and unmarshal reads int then long to match.
 */
namespace LANRAREL
{
	//协议类，由gnproto1.2工具自动生成，禁止修改
	public class BabyChangeName_Re : Command
	{	
		public const int COMMAND_TYPE = 4409;
		public int retcode;
		public long babyid;
		
		public BabyChangeName_Re() : base(4409)
		{
			retcode = 0;
			babyid = 0;
		}
		
		public override object Clone()
		{
			return new BabyChangeName_Re(){retcode = retcode, babyid = babyid};
		}
		
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(babyid);
			return os;
		}
		
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			retcode = os.unmarshal_int();
			babyid = os.unmarshal_long();
			return os;
		}
	}
}
