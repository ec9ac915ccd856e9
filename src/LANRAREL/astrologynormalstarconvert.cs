/*
 * Command 2302 carrying three bytes, id, staridx and itemidx, each limited to 0..255 by the byte
 * type and starting at 0.
 */
namespace LANRAREL
{
	//协议类，由gnproto1.2工具自动生成，禁止修改
	public class AstrologyNormalStarConvert : Command
	{	
		public const int COMMAND_TYPE = 2302;
		public byte id;
		public byte staridx;
		public byte itemidx;
		
		public AstrologyNormalStarConvert() : base(2302)
		{
			id = 0;
			staridx = 0;
			itemidx = 0;
		}
		
		public override object Clone()
		{
			return new AstrologyNormalStarConvert(){id = id, staridx = staridx, itemidx = itemidx};
		}
		
		/// <summary>
		/// Writes id, staridx, itemidx in that order; unmarshal reads three bytes back in the same
		/// order, so swapping either side mixes the values up without any error.
		/// </summary>
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(id);
			os.marshal(staridx);
			os.marshal(itemidx);
			return os;
		}
		
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			id = os.unmarshal_byte();
			staridx = os.unmarshal_byte();
			itemidx = os.unmarshal_byte();
			return os;
		}
	}
}
