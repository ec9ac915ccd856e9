/*
 * Request of type 2008 that names one piece of basic info through flag and supplies either an int
 * value or a byte block. All three fields are marshaled and unmarshaled whatever flag holds. So
 * value_octets is sent even when value is the field that matters, and value is sent when flag
 * selects the byte block.
 */
using LANRAREL.Common;

namespace LANRAREL
{
	////\file AUTO GENERATED, DO NOT MODIFY!

	////\brief 非战斗基本信息更新
	public class BasicInfoUpdate : Command
	{
		public sbyte        flag;	////< 表示要更新的信息，1--level, 2--VIP level,128--自定义数据
		public int         value;	////< 如果是设置等级，表示升至的等级；如果是设置VIP等级，表示自己的VIP等级将升至这个等级
		public Octets      value_octets;	////< 如果flag==128则此值有效

		public const int COMMAND_TYPE = 2008;
		public BasicInfoUpdate()
			: base( COMMAND_TYPE )
		{
			flag = 0;
			value = 0;
			value_octets = new Octets();
		}
		public override object Clone()
		{
			return new BasicInfoUpdate( ) { flag = this.flag, value = this.value, value_octets = (Octets)this.value_octets.Clone(), };
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal( flag );
			os.marshal( value );
			os.marshal( value_octets );
			return os;
		}
		public override OctetsStream unmarshal( OctetsStream os )
		{
			flag = os.unmarshal_sbyte( );
			value = os.unmarshal_int( );
			value_octets = os.unmarshal_Octets( );
			return os;
		}
	}
}
