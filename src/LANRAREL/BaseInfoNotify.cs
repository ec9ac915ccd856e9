/*
 * Notification of type 2002 carrying experience, level, the two VIP experience sources, VIP level,
 * VIP privilege settings, the claimed VIP gift levels and an opaque customizable byte block.
 * unmarshal fills the two vectors in place inside the instances the constructor allocates. The
 * Octets field, by contrast, is replaced with whatever unmarshal_Octets returns. Clone gives the
 * copy its own cloned vectors and Octets instead of shared references.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	////\file AUTO GENERATED, DO NOT MODIFY!

	////\brief 基本信息通知
	public class BaseInfoNotify : Command
	{
		public long        exp;
		public short        level;
		public long        VIP_exp_activity;	////< 因为参加活动而获得的VIP经验
		public long        VIP_exp_cash;	////< 因为消耗元宝而获得的VIP经验
		public int         VIP_level;	////< VIP等级, 0表示没在VIP期
		public RpcDataVector<GVIPPrivilege>  VIP_privilege_settings;	////< VIP设置，暂时只有商城折扣
		/// <summary>
		/// Neither marshal nor unmarshal checks for duplicate levels, so that rule depends on
		/// whoever fills the vector.
		/// </summary>
		public IntVector   VIP_award_levels;	////< 领取了的VIP礼包的等级序列, 不能包含重复的等级
		public Octets      customize_data;	////< 动态可定制数据

		public const int COMMAND_TYPE = 2002;
		public BaseInfoNotify()
			: base( COMMAND_TYPE )
		{
			exp = 0;
			level = 0;
			VIP_exp_activity = 0;
			VIP_exp_cash = 0;
			VIP_level = 0;
			VIP_privilege_settings = new RpcDataVector<GVIPPrivilege >();
			VIP_award_levels = new IntVector();
			customize_data = new Octets();
		}
		public override object Clone()
		{
			return new BaseInfoNotify( ) { exp = this.exp, level = this.level, VIP_exp_activity = this.VIP_exp_activity, VIP_exp_cash = this.VIP_exp_cash, VIP_level = this.VIP_level, VIP_privilege_settings = (RpcDataVector<GVIPPrivilege> )this.VIP_privilege_settings.Clone(), VIP_award_levels = (IntVector)this.VIP_award_levels.Clone(), customize_data = (Octets)this.customize_data.Clone(), };
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal( exp );
			os.marshal( level );
			os.marshal( VIP_exp_activity );
			os.marshal( VIP_exp_cash );
			os.marshal( VIP_level );
			os.marshal(VIP_privilege_settings);
			os.marshal(VIP_award_levels);
			os.marshal( customize_data );
			return os;
		}
		public override OctetsStream unmarshal( OctetsStream os )
		{
			exp = os.unmarshal_long( );
			level = os.unmarshal_short( );
			VIP_exp_activity = os.unmarshal_long( );
			VIP_exp_cash = os.unmarshal_long( );
			VIP_level = os.unmarshal_int( );
			os.unmarshal(VIP_privilege_settings);
			// This read comes after the privilege vector and before the Octets block, matching the
			// order marshal writes them.
			os.unmarshal(VIP_award_levels);
			customize_data = os.unmarshal_Octets( );
			return os;
		}
	}
}
