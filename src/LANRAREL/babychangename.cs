/*
 * Command 4408 carrying a 64-bit babyid and babyname as an Octets byte buffer; Clone takes the
 * buffer from Octets.Clone and copies babyid by value.
 */
namespace LANRAREL
{
	//协议类，由gnproto1.2工具自动生成，禁止修改
	public class BabyChangeName : Command
	{	
		public const int COMMAND_TYPE = 4408;
		public long babyid;
		public LANRAREL.Common.Octets babyname;
		
		public BabyChangeName() : base(4408)
		{
			babyid = 0;
			babyname = new LANRAREL.Common.Octets();
		}
		
		public override object Clone()
		{
			return new BabyChangeName(){babyid = babyid, babyname = (LANRAREL.Common.Octets)babyname.Clone()};
		}
		
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(babyid);
			os.marshal(babyname);
			return os;
		}
		
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			babyid = os.unmarshal_long();
			// Unlike the nested records in other commands, babyname is replaced by the Octets that
			// unmarshal_Octets returns rather than filled in place.
			babyname = os.unmarshal_Octets();
			return os;
		}
	}
}
