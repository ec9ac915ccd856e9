/*
 * Command 2303 carrying an int retcode followed by the same three byte fields as
 * AstrologyNormalStarConvert (2302): id, staridx and itemidx.
 */
namespace LANRAREL
{
	//协议类，由gnproto1.2工具自动生成，禁止修改
	public class AstrologyNormalStarConvert_Re : Command
	{	
		public const int COMMAND_TYPE = 2303;
		public int retcode;
		public byte id;
		public byte staridx;
		public byte itemidx;
		
		public AstrologyNormalStarConvert_Re() : base(2303)
		{
			retcode = 0;
			id = 0;
			staridx = 0;
			itemidx = 0;
		}
		
		public override object Clone()
		{
			return new AstrologyNormalStarConvert_Re(){retcode = retcode, id = id, staridx = staridx, itemidx = itemidx};
		}
		
		/// <summary>
		/// Sends retcode first, then the three bytes; unmarshal mirrors this as one int read and
		/// three byte reads, and both methods must change together.
		/// </summary>
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(id);
			os.marshal(staridx);
			os.marshal(itemidx);
			return os;
		}
		
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			retcode = os.unmarshal_int();
			id = os.unmarshal_byte();
			staridx = os.unmarshal_byte();
			itemidx = os.unmarshal_byte();
			return os;
		}
	}
}
