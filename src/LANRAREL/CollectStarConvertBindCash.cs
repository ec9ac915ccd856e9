using LANRAREL.Common;

namespace LANRAREL
{
	////\file AUTO GENERATED, DO NOT MODIFY!

	////\brief 请求把集星兑换成绑定币
	public class CollectStarConvertBindCash : Command
	{
		public byte        startype;	////< 星装的类型：0--精星(老集星榜), 1--金星, 2--玉星, 3--紫星, 4--赤星, 5--青星, 6--蓝星，7--幻星
		/// <summary>
		/// If starnum is more than the player owns of that star type, an error is returned.
		/// </summary>
		public short        starnum;	////< 所要转换的集星数目, 如果要兑换的星数量超过了该类星的数量则返回错误

		public const int COMMAND_TYPE = 2404;
		public CollectStarConvertBindCash()
			: base( COMMAND_TYPE )
		{
			startype = 0;
			starnum = 0;
		}
		public override object Clone()
		{
			return new CollectStarConvertBindCash( ) { startype = this.startype, starnum = this.starnum, };
		}

		/// <summary>
		/// The same byte and short layout as CollectStarBuy.
		/// </summary>
		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal( startype );
			os.marshal( starnum );
			return os;
		}
		public override OctetsStream unmarshal( OctetsStream os )
		{
			startype = os.unmarshal_byte( );
			starnum = os.unmarshal_short( );
			return os;
		}
	}
}
