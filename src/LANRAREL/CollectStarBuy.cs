using LANRAREL.Common;

namespace LANRAREL
{
	////\file AUTO GENERATED, DO NOT MODIFY!

	////\brief 购买集星榜前N计数
	public class CollectStarBuy : Command
	{
		/// <summary>
		/// startype is 0 to 7, as the field comment lists; 0 stands for the old star board.
		/// </summary>
		public byte        startype;	////< 星装的类型：0--精星(老集星榜), 1--金星, 2--玉星, 3--紫星, 4--赤星, 5--青星, 6--蓝星，7--幻星
		/// <summary>
		/// starnum is the N in top N and is sent as a short.
		/// </summary>
		public short        starnum;	////< 所要购买的名次数，即TOP N

		public const int COMMAND_TYPE = 2402;
		public CollectStarBuy()
			: base( COMMAND_TYPE )
		{
			startype = 0;
			starnum = 0;
		}
		public override object Clone()
		{
			return new CollectStarBuy( ) { startype = this.startype, starnum = this.starnum, };
		}

		/// <summary>
		/// Writes the byte startype, then the short starnum.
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
