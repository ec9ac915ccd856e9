/*
 * Reply of type 2009 that repeats the request's flag, value and value_octets behind a leading int
 * return code. As in the request, every field is written and read regardless of flag, in the order
 * retcode, flag, value, value_octets. unmarshal replaces value_octets with the returned Octets
 * rather than filling the one the constructor made.
 */
using LANRAREL.Common;

namespace LANRAREL
{
	////\file AUTO GENERATED, DO NOT MODIFY!

	public class BasicInfoUpdate_Re : Command
	{
		public int         retcode;	////< 返回码， ERR_SUCCESS 表示成功
		public sbyte        flag;	////< 哪条信息被更新了
		public int         value;	////< 如果是设置等级，表示升至的等级；如果是设置VIP等级，表示自己的VIP等级将升至这个等级
		public Octets      value_octets;	////< 如果flag==128则此值有效

		public const int COMMAND_TYPE = 2009;
		public BasicInfoUpdate_Re()
			: base( COMMAND_TYPE )
		{
			retcode = 0;
			flag = 0;
			value = 0;
			value_octets = new Octets();
		}
		public override object Clone()
		{
			return new BasicInfoUpdate_Re( ) { retcode = this.retcode, flag = this.flag, value = this.value, value_octets = (Octets)this.value_octets.Clone(), };
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal( retcode );
			os.marshal( flag );
			os.marshal( value );
			os.marshal( value_octets );
			return os;
		}
		public override OctetsStream unmarshal( OctetsStream os )
		{
			retcode = os.unmarshal_int( );
			flag = os.unmarshal_sbyte( );
			value = os.unmarshal_int( );
			value_octets = os.unmarshal_Octets( );
			return os;
		}
	}
}
