/*
 * Bundles one instance of each of a long list of rpcdata record types into a single protocol
 * message with type id 79, so that they can be copied, written and read as one unit. The
 * constructor allocates every field. Clone copies each field through that field's own Clone.
 * marshal and unmarshal walk the fields in one fixed order against an OctetsStream. This code
 * writes no marker between fields, so a value is matched to its field only by its position in that
 * order. Adding or removing a field therefore means changing the declaration, the constructor,
 * Clone, marshal and unmarshal together.
 */
using LANRAREL.IO;
using LANRAREL.Rpcdata;
using LANRAREL.Common;

namespace LANRAREL
{
	///<summary>
	///ClientNeedRpcDatas for sending common rpcdata in client code
	///</summary>
	///<para>
	///协议id:79。序列化大小$sizeof()。
	///属性:pos_info=$!{pos_info}
	///属性:move_info=$!{move_info}
	///属性:stopmove_info=$!{stopmove_info}
	///属性:roomrole_info=$!{roomrole_info}
	///属性:roombrief_info=$!{roombrief_info}
	///属性:playerdance_info=$!{playerdance_info}
	///属性:texture_data=$!{texture_data}
	///属性:equip_content=$!{equip_content}
	///属性:customized_content=$!{customized_content}
	///属性:cosmetics_content=$!{cosmetics_content}
	///属性:player_brief_info=$!{player_brief_info}
	///属性:item_pos_loc=$!{item_pos_loc}
	///属性:g_inventory=$!{g_inventory}
	///属性:shopping_detail=$!{shopping_detail}
	///属性:taskdatadetail=$!{taskdatadetail}
	///属性:tasklog=$!{tasklog}
	///属性:taskinfo=$!{taskinfo}
	///属性:taskreward=$!{taskreward}
	///属性:rewarditem=$!{rewarditem}
	///属性:pvpaerarole=$!{pvpaerarole}
	///属性:pvprole=$!{pvprole}
	///属性:gpkresult=$!{gpkresult}
	///属性:lovershare=$!{lovershare}
	///属性:lovership=$!{lovership}
	///属性:roomactioninfo=$!{roomactioninfo}
	///属性:invationroomdancearg=$!{invationroomdancearg}
	///属性:danceroleinfo=$!{danceroleinfo}
	///属性:vipprivilege=$!{vipprivilege}
	///属性:astrology=$!{astrology}
	///属性:collect=$!{collect}
	///属性:client_achievement=$!{client_achievement}
	///属性:buff=$!{buff}
	///属性:require_goods=$!{require_goods}
	///属性:encounterprivate=$!{encounterprivate}
	///属性:encountershare=$!{encountershare}
	///属性:astrologyplayer=$!{astrologyplayer}
	///属性:wedbless=$!{wedbless}
	///属性:wedend=$!{wedend}
	///属性:referrer=$!{referrer}
	///属性:mailcontentmodifyname=$!{mailcontentmodifyname}
	///属性:former_names=$!{former_names}
	///属性:multiday_login=$!{multiday_login}
	///属性:activity_multiday_login=$!{activity_multiday_login}
	///属性:musicscores=$!{musicscores}
	///属性:activity_open_server=$!{activity_open_server}
	///属性:activity_maintain_compensation=$!{activity_maintain_compensation}
	///属性:signup_status=$!{signup_status}
	///属性:stage_challenge_letter=$!{stage_challenge_letter}
	///属性:stage=$!{stage}
	///属性:stage_info=$!{stage_info}
	///属性:stage_rank=$!{stage_rank}
	///属性:roleid_and_name=$!{roleid_and_name}
	///属性:activity_maintain_charge=$!{activity_maintain_charge}
	///属性:activity_maintain_comsume=$!{activity_maintain_comsume}
	///属性:role_commend=$!{role_commend}
	///属性:activity_continunous_login=$!{activity_continunous_login}
	///属性:accumulate_login_status=$!{accumulate_login_status}
	///属性:faction_invite_content=$!{faction_invite_content}
	///属性:lover_data=$!{lover_data}
	///属性:formername_info=$!{formername_info}
	///属性:qualifiedplayer=$!{qualifiedplayer}
	///属性:dancequestion=$!{dancequestion}
	///属性:arena=$!{arena}
	///属性:arena_rank=$!{arena_rank}
	///属性:arena_champion=$!{arena_champion}
	///属性:arena_info=$!{arena_info}
	///属性:arena_music=$!{arena_music}
	///属性:cbabycommoninfo=$!{cbabycommoninfo}
	///属性:cbabysbriefinfo=$!{cbabysbriefinfo}
	///属性:gbabystage1info=$!{gbabystage1info}
	///属性:gbabystage2info=$!{gbabystage2info}
	///属性:gbabystage3info=$!{gbabystage3info}
	///属性:gbabystage4info=$!{gbabystage4info}
	///属性:messagebabybirth=$!{messagebabybirth}
	///属性:babyroominfo=$!{babyroominfo}
	///属性:cbabystage4extrainfo=$!{cbabystage4extrainfo}
	///属性:gbabyworkinfo=$!{gbabyworkinfo}
	///属性:cquizcommoninfo=$!{cquizcommoninfo}
	///属性:dquizroleinfo=$!{dquizroleinfo}
	///属性:cquizhistoryinfo=$!{cquizhistoryinfo}
	///</para>
	public class ClientNeedRpcDatas : LANRAREL.IO.Protocol
	{
		/// <summary>
		/// Protocol type id for this message. The constructor passes the literal 79 to the base
		/// instead of this constant, so a change here must be made there as well.
		/// </summary>
		public const int PROTOCOL_TYPE = 79;
		
		//data
		///<mdF for="玩家的位置信息">PosInfo</mdF>
		public LANRAREL.Rpcdata.PosInfo pos_info;
		///<mdF for="玩家的实时坐标">MoveInfo</mdF>
		public LANRAREL.Rpcdata.MoveInfo move_info;
		///<mdF for="玩家的实时坐标">StopMoveInfo</mdF>
		public LANRAREL.Rpcdata.StopMoveInfo stopmove_info;
		///<mdF for="玩家的包厢信息">RoomRoleInfo</mdF>
		public LANRAREL.Rpcdata.RoomRoleInfo roomrole_info;
		///<mdF for="玩家的包厢信息的简化版">RoomBriefInfo</mdF>
		public LANRAREL.Rpcdata.RoomBriefInfo roombrief_info;
		///<mdF for="玩家的跳舞分数">PlayerDanceScore</mdF>
		public LANRAREL.Rpcdata.PlayerDanceScore playerdance_info;
		///<mdF for="玩家的纹理信息">GTextureData</mdF>
		public LANRAREL.Rpcdata.GTextureData texture_data;
		///<mdF for="玩家的装备内容">GEquipContent</mdF>
		public LANRAREL.Rpcdata.GEquipContent equip_content;
		///<mdF for="玩家的自定义内容">GCustomizedContent</mdF>
		public LANRAREL.Rpcdata.GCustomizedContent customized_content;
		///<mdF for="玩家的装饰内容">GCosmeticsContent</mdF>
		public LANRAREL.Rpcdata.GCosmeticsContent cosmetics_content;
		///<mdF for="玩家的简化信息">PlayerBriefInfo</mdF>
		public LANRAREL.Rpcdata.PlayerBriefInfo player_brief_info;
		///<mdF for="道具位置信息">ItemPosLoc</mdF>
		public LANRAREL.Rpcdata.ItemPosLoc item_pos_loc;
		///<mdF for="玩家的背包">GInventory</mdF>
		public LANRAREL.Rpcdata.GInventory g_inventory;
		///<mdF for="玩家购物结果">ShoppingDetail</mdF>
		public LANRAREL.Rpcdata.ShoppingDetail shopping_detail;
		///<mdF for="玩家的任务数据详情">TaskDataDetail</mdF>
		public LANRAREL.Rpcdata.TaskDataDetail taskdatadetail;
		///<mdF for="玩家的任务记录">TaskLog</mdF>
		public LANRAREL.Rpcdata.TaskLog tasklog;
		///<mdF for="玩家的任务基本信息">TaskInfo</mdF>
		public LANRAREL.Rpcdata.TaskInfo taskinfo;
		///<mdF for="玩家的任务奖励">TaskReward</mdF>
		public LANRAREL.Rpcdata.TaskReward taskreward;
		///<mdF for="玩家的任务奖励道具记录">RewardItem</mdF>
		public LANRAREL.Rpcdata.RewardItem rewarditem;
		///<mdF for="竞拍台上的选手">PVPAeraRole</mdF>
		public LANRAREL.Rpcdata.PVPAeraRole pvpaerarole;
		///<mdF for="pk详情中的玩家">PVPRole</mdF>
		public LANRAREL.Rpcdata.PVPRole pvprole;
		///<mdF for="pk结果">GPKResult</mdF>
		public LANRAREL.Rpcdata.GPKResult gpkresult;
		///<mdF for="情侣分享">LoverShare</mdF>
		public LANRAREL.Rpcdata.LoverShare lovershare;
		///<mdF for="情侣关系">LoverShip</mdF>
		public LANRAREL.Rpcdata.LoverShip lovership;
		///<mdF for="包厢中的角色状态信息">RoomActionInfo</mdF>
		public LANRAREL.Rpcdata.RoomActionInfo roomactioninfo;
		///<mdF for="邀请跳舞的请求的参数">InvationRoomDanceArg</mdF>
		public LANRAREL.Rpcdata.InvationRoomDanceArg invationroomdancearg;
		///<mdF for="包厢中跳舞角色通信时候使用">DanceRoleInfo</mdF>
		public LANRAREL.Rpcdata.DanceRoleInfo danceroleinfo;
		///<mdF for="玩家VIP值">GVIPPrivilege</mdF>
		public LANRAREL.Rpcdata.GVIPPrivilege vipprivilege;
		///<mdF for="玩家的星座分享">AstrologyDetail</mdF>
		public LANRAREL.Rpcdata.AstrologyDetail astrology;
		///<mdF for="玩家的星级分享">CollectStarDetail</mdF>
		public LANRAREL.Rpcdata.CollectStarDetail collect;
		///<mdF for="玩家完成的成就">ClientAchievement</mdF>
		public LANRAREL.Rpcdata.ClientAchievement client_achievement;
		///<mdF for="道具buff数据">Buff</mdF>
		public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.Buff> buff;
		///<mdF for="交易需求物品">RequireGoods</mdF>
		public LANRAREL.Rpcdata.RequireGoods require_goods;
		///<mdF for="遭遇详情">EncounterPrivate</mdF>
		public LANRAREL.Rpcdata.EncounterPrivate encounterprivate;
		///<mdF for="遭遇分享广播(包栏使用)">EncounterShare</mdF>
		public LANRAREL.Rpcdata.EncounterShare encountershare;
		///<mdF for="玩家星座信息">AstrologyPlayer</mdF>
		public LANRAREL.Rpcdata.AstrologyPlayer astrologyplayer;
		///<mdF for="情侣祝福">WedBlessInfo</mdF>
		public LANRAREL.Rpcdata.WedBlessInfo wedbless;
		///<mdF for="情侣到期信息">WedEndInfo</mdF>
		public LANRAREL.Rpcdata.WedEndInfo wedend;
		///<mdF for="邀请人信息">ReferrerInfo</mdF>
		public LANRAREL.Rpcdata.ReferrerInfo referrer;
		///<mdF for="更名内容">MailContentModifyName</mdF>
		public LANRAREL.Rpcdata.MailContentModifyName mailcontentmodifyname;
		///<mdF for="历史名字列表">FormerNameInfo</mdF>
		public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.FormerNameInfo> former_names;
		///<mdF for="多日登陆">MultiDayLogin</mdF>
		public LANRAREL.Rpcdata.MultiDayLogin multiday_login;
		///<mdF for="多日登陆">ActivityMultiDayLogin</mdF>
		public LANRAREL.Rpcdata.ActivityMultiDayLogin activity_multiday_login;
		///<mdF for="玩家的解谜舞曲记录">MusicScore</mdF>
		public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.MusicScore> musicscores;
		///<mdF for="开服活动">ActivityOpenServer</mdF>
		public LANRAREL.Rpcdata.ActivityOpenServer activity_open_server;
		///<mdF for="维护补偿方案">ActivityMaintainCompensation</mdF>
		public LANRAREL.Rpcdata.ActivityMaintainCompensation activity_maintain_compensation;
		///<mdF for="玩家报名状态">SignUpStatus</mdF>
		public LANRAREL.Rpcdata.SignUpStatus signup_status;
		///<mdF for="挑战关数字">GStageChallengeLetter</mdF>
		public LANRAREL.Rpcdata.GStageChallengeLetter stage_challenge_letter;
		///<mdF for="关卡信息">Stage</mdF>
		public LANRAREL.Rpcdata.Stage stage;
		///<mdF for="挑战结果">GStageInfo</mdF>
		public LANRAREL.Rpcdata.GStageInfo stage_info;
		///<mdF for="排名结果">GStageRank</mdF>
		public LANRAREL.Rpcdata.GStageRank stage_rank;
		///<mdF for="">RoleIdAndName</mdF>
		public LANRAREL.Rpcdata.RoleIdAndName roleid_and_name;
		///<mdF for="维护活动充值">ActivityAccumulateCharge</mdF>
		public LANRAREL.Rpcdata.ActivityAccumulateCharge activity_maintain_charge;
		///<mdF for="维护活动消费">ActivityAccumulateComsume</mdF>
		public LANRAREL.Rpcdata.ActivityAccumulateComsume activity_maintain_comsume;
		///<mdF for="角色推荐">GRoleRecommend</mdF>
		public LANRAREL.Rpcdata.GRoleRecommend role_commend;
		///<mdF for="积累登录领钻活动">ActivityContinuousLogin</mdF>
		public LANRAREL.Rpcdata.ActivityContinuousLogin activity_continunous_login;
		///<mdF for="当前状态">AccumulateLoginStatus</mdF>
		public LANRAREL.Rpcdata.AccumulateLoginStatus accumulate_login_status;
		///<mdF for="">FactionHugeSpeakerInviteContent</mdF>
		public LANRAREL.Rpcdata.FactionHugeSpeakerInviteContent faction_invite_content;
		///<mdF for="恋人信息">LoverData</mdF>
		public LANRAREL.Rpcdata.LoverData lover_data;
		///<mdF for="玩家当前改名信息">DBFormerNameInfo</mdF>
		public LANRAREL.Rpcdata.DBFormerNameInfo formername_info;
		///<mdF for="合格选手">QualifiedPlayer</mdF>
		public LANRAREL.Rpcdata.QualifiedPlayer qualifiedplayer;
		///<mdF for="问答舞蹈所需的信息">DanceModeQuestion</mdF>
		public LANRAREL.Rpcdata.DanceModeQuestion dancequestion;
		///<mdF for="">Arena</mdF>
		public LANRAREL.Rpcdata.Arena arena;
		///<mdF for="">GArenaRank</mdF>
		public LANRAREL.Rpcdata.GArenaRank arena_rank;
		///<mdF for="">ArenaChampion</mdF>
		public LANRAREL.Rpcdata.ArenaChampion arena_champion;
		///<mdF for="">GArenaInfo</mdF>
		public LANRAREL.Rpcdata.GArenaInfo arena_info;
		///<mdF for="">ArenaMusic</mdF>
		public LANRAREL.Rpcdata.ArenaMusic arena_music;
		///<mdF for="宝宝在客户端保存的信息">CBabyCommonInfo</mdF>
		public LANRAREL.Rpcdata.CBabyCommonInfo cbabycommoninfo;
		///<mdF for="">CBabysBriefInfo</mdF>
		public LANRAREL.Rpcdata.CBabysBriefInfo cbabysbriefinfo;
		///<mdF for="">GBabyStage1Info</mdF>
		public LANRAREL.Rpcdata.GBabyStage1Info gbabystage1info;
		///<mdF for="">GBabyStage2Info</mdF>
		public LANRAREL.Rpcdata.GBabyStage2Info gbabystage2info;
		///<mdF for="">GBabyStage3Info</mdF>
		public LANRAREL.Rpcdata.GBabyStage3Info gbabystage3info;
		///<mdF for="">GBabyStage4Info</mdF>
		public LANRAREL.Rpcdata.GBabyStage4Info gbabystage4info;
		///<mdF for="">MessageBabyBirth</mdF>
		public LANRAREL.Rpcdata.MessageBabyBirth messagebabybirth;
		///<mdF for="">BabyRoomInfo</mdF>
		public LANRAREL.Rpcdata.BabyRoomInfo babyroominfo;
		///<mdF for="">CBabyStage4ExtraInfo</mdF>
		public LANRAREL.Rpcdata.CBabyStage4ExtraInfo cbabystage4extrainfo;
		///<mdF for="">GBabyWorkInfo</mdF>
		public LANRAREL.Rpcdata.GBabyWorkInfo gbabyworkinfo;
		///<mdF for="">CQuizCommonInfo</mdF>
		public LANRAREL.Rpcdata.CQuizCommonInfo cquizcommoninfo;
		///<mdF for="">DQuizRoleInfo</mdF>
		public LANRAREL.Rpcdata.DQuizRoleInfo dquizroleinfo;
		///<mdF for="">CQuizHistoryInfo</mdF>
		public LANRAREL.Rpcdata.CQuizHistoryInfo cquizhistoryinfo;

		/// <summary>
		/// Passes the type id, written as the literal 79 that matches PROTOCOL_TYPE, together with
		/// 102400 and 1, to the Protocol base. The body then gives every field an object of its
		/// own. Clone, marshal and unmarshal each call into every field with no null check, so all
		/// of them rely on this.
		/// </summary>
		public ClientNeedRpcDatas() : base(79, 102400, 1)
		{

			// Each field starts as a freshly constructed default object, so an instance sent
			// without being filled in marshals those defaults. The order of allocation here has no
			// effect on the wire; only the order in marshal and unmarshal matters.
			pos_info = new LANRAREL.Rpcdata.PosInfo();
			move_info = new LANRAREL.Rpcdata.MoveInfo();
			stopmove_info = new LANRAREL.Rpcdata.StopMoveInfo();
			roomrole_info = new LANRAREL.Rpcdata.RoomRoleInfo();
			roombrief_info = new LANRAREL.Rpcdata.RoomBriefInfo();
			playerdance_info = new LANRAREL.Rpcdata.PlayerDanceScore();
			texture_data = new LANRAREL.Rpcdata.GTextureData();
			equip_content = new LANRAREL.Rpcdata.GEquipContent();
			customized_content = new LANRAREL.Rpcdata.GCustomizedContent();
			cosmetics_content = new LANRAREL.Rpcdata.GCosmeticsContent();
			player_brief_info = new LANRAREL.Rpcdata.PlayerBriefInfo();
			item_pos_loc = new LANRAREL.Rpcdata.ItemPosLoc();
			g_inventory = new LANRAREL.Rpcdata.GInventory();
			shopping_detail = new LANRAREL.Rpcdata.ShoppingDetail();
			taskdatadetail = new LANRAREL.Rpcdata.TaskDataDetail();
			tasklog = new LANRAREL.Rpcdata.TaskLog();
			taskinfo = new LANRAREL.Rpcdata.TaskInfo();
			taskreward = new LANRAREL.Rpcdata.TaskReward();
			rewarditem = new LANRAREL.Rpcdata.RewardItem();
			pvpaerarole = new LANRAREL.Rpcdata.PVPAeraRole();
			pvprole = new LANRAREL.Rpcdata.PVPRole();
			gpkresult = new LANRAREL.Rpcdata.GPKResult();
			lovershare = new LANRAREL.Rpcdata.LoverShare();
			lovership = new LANRAREL.Rpcdata.LoverShip();
			roomactioninfo = new LANRAREL.Rpcdata.RoomActionInfo();
			invationroomdancearg = new LANRAREL.Rpcdata.InvationRoomDanceArg();
			danceroleinfo = new LANRAREL.Rpcdata.DanceRoleInfo();
			vipprivilege = new LANRAREL.Rpcdata.GVIPPrivilege();
			astrology = new LANRAREL.Rpcdata.AstrologyDetail();
			collect = new LANRAREL.Rpcdata.CollectStarDetail();
			client_achievement = new LANRAREL.Rpcdata.ClientAchievement();
			// buff, former_names and musicscores are the only RpcDataVector fields, and every
			// other field holds a single record. Each vector is a new container owned by this
			// message, so it is never shared with another instance built by this constructor.
			buff = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.Buff>();
			require_goods = new LANRAREL.Rpcdata.RequireGoods();
			encounterprivate = new LANRAREL.Rpcdata.EncounterPrivate();
			encountershare = new LANRAREL.Rpcdata.EncounterShare();
			astrologyplayer = new LANRAREL.Rpcdata.AstrologyPlayer();
			wedbless = new LANRAREL.Rpcdata.WedBlessInfo();
			wedend = new LANRAREL.Rpcdata.WedEndInfo();
			referrer = new LANRAREL.Rpcdata.ReferrerInfo();
			mailcontentmodifyname = new LANRAREL.Rpcdata.MailContentModifyName();
			former_names = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.FormerNameInfo>();
			multiday_login = new LANRAREL.Rpcdata.MultiDayLogin();
			activity_multiday_login = new LANRAREL.Rpcdata.ActivityMultiDayLogin();
			musicscores = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.MusicScore>();
			activity_open_server = new LANRAREL.Rpcdata.ActivityOpenServer();
			activity_maintain_compensation = new LANRAREL.Rpcdata.ActivityMaintainCompensation();
			signup_status = new LANRAREL.Rpcdata.SignUpStatus();
			stage_challenge_letter = new LANRAREL.Rpcdata.GStageChallengeLetter();
			stage = new LANRAREL.Rpcdata.Stage();
			stage_info = new LANRAREL.Rpcdata.GStageInfo();
			stage_rank = new LANRAREL.Rpcdata.GStageRank();
			roleid_and_name = new LANRAREL.Rpcdata.RoleIdAndName();
			activity_maintain_charge = new LANRAREL.Rpcdata.ActivityAccumulateCharge();
			activity_maintain_comsume = new LANRAREL.Rpcdata.ActivityAccumulateComsume();
			role_commend = new LANRAREL.Rpcdata.GRoleRecommend();
			activity_continunous_login = new LANRAREL.Rpcdata.ActivityContinuousLogin();
			accumulate_login_status = new LANRAREL.Rpcdata.AccumulateLoginStatus();
			faction_invite_content = new LANRAREL.Rpcdata.FactionHugeSpeakerInviteContent();
			lover_data = new LANRAREL.Rpcdata.LoverData();
			formername_info = new LANRAREL.Rpcdata.DBFormerNameInfo();
			qualifiedplayer = new LANRAREL.Rpcdata.QualifiedPlayer();
			dancequestion = new LANRAREL.Rpcdata.DanceModeQuestion();
			arena = new LANRAREL.Rpcdata.Arena();
			arena_rank = new LANRAREL.Rpcdata.GArenaRank();
			arena_champion = new LANRAREL.Rpcdata.ArenaChampion();
			arena_info = new LANRAREL.Rpcdata.GArenaInfo();
			arena_music = new LANRAREL.Rpcdata.ArenaMusic();
			cbabycommoninfo = new LANRAREL.Rpcdata.CBabyCommonInfo();
			cbabysbriefinfo = new LANRAREL.Rpcdata.CBabysBriefInfo();
			gbabystage1info = new LANRAREL.Rpcdata.GBabyStage1Info();
			gbabystage2info = new LANRAREL.Rpcdata.GBabyStage2Info();
			gbabystage3info = new LANRAREL.Rpcdata.GBabyStage3Info();
			gbabystage4info = new LANRAREL.Rpcdata.GBabyStage4Info();
			messagebabybirth = new LANRAREL.Rpcdata.MessageBabyBirth();
			babyroominfo = new LANRAREL.Rpcdata.BabyRoomInfo();
			cbabystage4extrainfo = new LANRAREL.Rpcdata.CBabyStage4ExtraInfo();
			gbabyworkinfo = new LANRAREL.Rpcdata.GBabyWorkInfo();
			cquizcommoninfo = new LANRAREL.Rpcdata.CQuizCommonInfo();
			dquizroleinfo = new LANRAREL.Rpcdata.DQuizRoleInfo();
			// cquizhistoryinfo is allocated last here and also comes last in Clone, marshal and
			// unmarshal. Keeping the four lists in the same order makes it easy to check that none
			// of them skips a field.
			cquizhistoryinfo = new LANRAREL.Rpcdata.CQuizHistoryInfo();
		}

		/// <summary>
		/// Returns a new ClientNeedRpcDatas whose fields are produced by each field's own Clone and
		/// cast back to the field's type, so how deep each copy goes depends on that type's Clone.
		/// The return type is object, so callers must cast the result to ClientNeedRpcDatas. Every
		/// field must be non-null when this runs, because a method is called on each one.
		/// </summary>
		public override object Clone ()
		{
			// The parameterless constructor runs first and allocates default objects. The object
			// initializer then replaces each of them with a copy of this instance's field, so
			// those defaults are thrown away. Each cast throws InvalidCastException if a field's
			// Clone returns an object of some other type.
			return new ClientNeedRpcDatas()
			{

				pos_info = (LANRAREL.Rpcdata.PosInfo)pos_info.Clone(), 
				move_info = (LANRAREL.Rpcdata.MoveInfo)move_info.Clone(), 
				stopmove_info = (LANRAREL.Rpcdata.StopMoveInfo)stopmove_info.Clone(), 
				roomrole_info = (LANRAREL.Rpcdata.RoomRoleInfo)roomrole_info.Clone(), 
				roombrief_info = (LANRAREL.Rpcdata.RoomBriefInfo)roombrief_info.Clone(), 
				playerdance_info = (LANRAREL.Rpcdata.PlayerDanceScore)playerdance_info.Clone(), 
				texture_data = (LANRAREL.Rpcdata.GTextureData)texture_data.Clone(), 
				equip_content = (LANRAREL.Rpcdata.GEquipContent)equip_content.Clone(), 
				customized_content = (LANRAREL.Rpcdata.GCustomizedContent)customized_content.Clone(), 
				cosmetics_content = (LANRAREL.Rpcdata.GCosmeticsContent)cosmetics_content.Clone(), 
				player_brief_info = (LANRAREL.Rpcdata.PlayerBriefInfo)player_brief_info.Clone(), 
				item_pos_loc = (LANRAREL.Rpcdata.ItemPosLoc)item_pos_loc.Clone(), 
				g_inventory = (LANRAREL.Rpcdata.GInventory)g_inventory.Clone(), 
				shopping_detail = (LANRAREL.Rpcdata.ShoppingDetail)shopping_detail.Clone(), 
				taskdatadetail = (LANRAREL.Rpcdata.TaskDataDetail)taskdatadetail.Clone(), 
				tasklog = (LANRAREL.Rpcdata.TaskLog)tasklog.Clone(), 
				taskinfo = (LANRAREL.Rpcdata.TaskInfo)taskinfo.Clone(), 
				taskreward = (LANRAREL.Rpcdata.TaskReward)taskreward.Clone(), 
				rewarditem = (LANRAREL.Rpcdata.RewardItem)rewarditem.Clone(), 
				pvpaerarole = (LANRAREL.Rpcdata.PVPAeraRole)pvpaerarole.Clone(), 
				pvprole = (LANRAREL.Rpcdata.PVPRole)pvprole.Clone(), 
				gpkresult = (LANRAREL.Rpcdata.GPKResult)gpkresult.Clone(), 
				lovershare = (LANRAREL.Rpcdata.LoverShare)lovershare.Clone(), 
				lovership = (LANRAREL.Rpcdata.LoverShip)lovership.Clone(), 
				roomactioninfo = (LANRAREL.Rpcdata.RoomActionInfo)roomactioninfo.Clone(), 
				invationroomdancearg = (LANRAREL.Rpcdata.InvationRoomDanceArg)invationroomdancearg.Clone(), 
				danceroleinfo = (LANRAREL.Rpcdata.DanceRoleInfo)danceroleinfo.Clone(), 
				vipprivilege = (LANRAREL.Rpcdata.GVIPPrivilege)vipprivilege.Clone(), 
				astrology = (LANRAREL.Rpcdata.AstrologyDetail)astrology.Clone(), 
				collect = (LANRAREL.Rpcdata.CollectStarDetail)collect.Clone(), 
				client_achievement = (LANRAREL.Rpcdata.ClientAchievement)client_achievement.Clone(), 
				buff = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.Buff>)buff.Clone(), 
				require_goods = (LANRAREL.Rpcdata.RequireGoods)require_goods.Clone(), 
				encounterprivate = (LANRAREL.Rpcdata.EncounterPrivate)encounterprivate.Clone(), 
				encountershare = (LANRAREL.Rpcdata.EncounterShare)encountershare.Clone(), 
				astrologyplayer = (LANRAREL.Rpcdata.AstrologyPlayer)astrologyplayer.Clone(), 
				wedbless = (LANRAREL.Rpcdata.WedBlessInfo)wedbless.Clone(), 
				wedend = (LANRAREL.Rpcdata.WedEndInfo)wedend.Clone(), 
				referrer = (LANRAREL.Rpcdata.ReferrerInfo)referrer.Clone(), 
				mailcontentmodifyname = (LANRAREL.Rpcdata.MailContentModifyName)mailcontentmodifyname.Clone(), 
				former_names = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.FormerNameInfo>)former_names.Clone(), 
				multiday_login = (LANRAREL.Rpcdata.MultiDayLogin)multiday_login.Clone(), 
				activity_multiday_login = (LANRAREL.Rpcdata.ActivityMultiDayLogin)activity_multiday_login.Clone(), 
				musicscores = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.MusicScore>)musicscores.Clone(), 
				activity_open_server = (LANRAREL.Rpcdata.ActivityOpenServer)activity_open_server.Clone(), 
				activity_maintain_compensation = (LANRAREL.Rpcdata.ActivityMaintainCompensation)activity_maintain_compensation.Clone(), 
				signup_status = (LANRAREL.Rpcdata.SignUpStatus)signup_status.Clone(), 
				stage_challenge_letter = (LANRAREL.Rpcdata.GStageChallengeLetter)stage_challenge_letter.Clone(), 
				stage = (LANRAREL.Rpcdata.Stage)stage.Clone(), 
				stage_info = (LANRAREL.Rpcdata.GStageInfo)stage_info.Clone(), 
				stage_rank = (LANRAREL.Rpcdata.GStageRank)stage_rank.Clone(), 
				roleid_and_name = (LANRAREL.Rpcdata.RoleIdAndName)roleid_and_name.Clone(), 
				activity_maintain_charge = (LANRAREL.Rpcdata.ActivityAccumulateCharge)activity_maintain_charge.Clone(), 
				activity_maintain_comsume = (LANRAREL.Rpcdata.ActivityAccumulateComsume)activity_maintain_comsume.Clone(), 
				role_commend = (LANRAREL.Rpcdata.GRoleRecommend)role_commend.Clone(), 
				activity_continunous_login = (LANRAREL.Rpcdata.ActivityContinuousLogin)activity_continunous_login.Clone(), 
				accumulate_login_status = (LANRAREL.Rpcdata.AccumulateLoginStatus)accumulate_login_status.Clone(), 
				faction_invite_content = (LANRAREL.Rpcdata.FactionHugeSpeakerInviteContent)faction_invite_content.Clone(), 
				lover_data = (LANRAREL.Rpcdata.LoverData)lover_data.Clone(), 
				formername_info = (LANRAREL.Rpcdata.DBFormerNameInfo)formername_info.Clone(), 
				qualifiedplayer = (LANRAREL.Rpcdata.QualifiedPlayer)qualifiedplayer.Clone(), 
				dancequestion = (LANRAREL.Rpcdata.DanceModeQuestion)dancequestion.Clone(), 
				arena = (LANRAREL.Rpcdata.Arena)arena.Clone(), 
				arena_rank = (LANRAREL.Rpcdata.GArenaRank)arena_rank.Clone(), 
				arena_champion = (LANRAREL.Rpcdata.ArenaChampion)arena_champion.Clone(), 
				arena_info = (LANRAREL.Rpcdata.GArenaInfo)arena_info.Clone(), 
				arena_music = (LANRAREL.Rpcdata.ArenaMusic)arena_music.Clone(), 
				cbabycommoninfo = (LANRAREL.Rpcdata.CBabyCommonInfo)cbabycommoninfo.Clone(), 
				cbabysbriefinfo = (LANRAREL.Rpcdata.CBabysBriefInfo)cbabysbriefinfo.Clone(), 
				gbabystage1info = (LANRAREL.Rpcdata.GBabyStage1Info)gbabystage1info.Clone(), 
				gbabystage2info = (LANRAREL.Rpcdata.GBabyStage2Info)gbabystage2info.Clone(), 
				gbabystage3info = (LANRAREL.Rpcdata.GBabyStage3Info)gbabystage3info.Clone(), 
				gbabystage4info = (LANRAREL.Rpcdata.GBabyStage4Info)gbabystage4info.Clone(), 
				messagebabybirth = (LANRAREL.Rpcdata.MessageBabyBirth)messagebabybirth.Clone(), 
				babyroominfo = (LANRAREL.Rpcdata.BabyRoomInfo)babyroominfo.Clone(), 
				cbabystage4extrainfo = (LANRAREL.Rpcdata.CBabyStage4ExtraInfo)cbabystage4extrainfo.Clone(), 
				gbabyworkinfo = (LANRAREL.Rpcdata.GBabyWorkInfo)gbabyworkinfo.Clone(), 
				cquizcommoninfo = (LANRAREL.Rpcdata.CQuizCommonInfo)cquizcommoninfo.Clone(), 
				dquizroleinfo = (LANRAREL.Rpcdata.DQuizRoleInfo)dquizroleinfo.Clone(), 
				cquizhistoryinfo = (LANRAREL.Rpcdata.CQuizHistoryInfo)cquizhistoryinfo.Clone()
			};
		}

		/// <summary>
		/// Writes every field to os in the order below and returns the same stream, so a caller can
		/// chain further writes. This sequence is the wire layout, and unmarshal reads the fields
		/// back in exactly this order. Swapping, inserting or removing a line here without the same
		/// change in unmarshal, and in any other reader of this data, shifts every later field onto
		/// the wrong bytes.
		/// </summary>
		public override OctetsStream marshal(OctetsStream os)
		{
			
			// pos_info is written first, so it must be the first value read back. For example, if
			// move_info were written before pos_info, each would be decoded into the other's
			// object, or reading would fail if their sizes differ.
			os.marshal(pos_info);
			os.marshal(move_info);
			os.marshal(stopmove_info);
			os.marshal(roomrole_info);
			os.marshal(roombrief_info);
			os.marshal(playerdance_info);
			os.marshal(texture_data);
			os.marshal(equip_content);
			os.marshal(customized_content);
			os.marshal(cosmetics_content);
			os.marshal(player_brief_info);
			os.marshal(item_pos_loc);
			os.marshal(g_inventory);
			os.marshal(shopping_detail);
			os.marshal(taskdatadetail);
			os.marshal(tasklog);
			os.marshal(taskinfo);
			os.marshal(taskreward);
			os.marshal(rewarditem);
			os.marshal(pvpaerarole);
			os.marshal(pvprole);
			os.marshal(gpkresult);
			os.marshal(lovershare);
			os.marshal(lovership);
			os.marshal(roomactioninfo);
			os.marshal(invationroomdancearg);
			os.marshal(danceroleinfo);
			os.marshal(vipprivilege);
			os.marshal(astrology);
			os.marshal(collect);
			os.marshal(client_achievement);
			// buff is written through the same os.marshal call as the single records, between
			// client_achievement and require_goods. unmarshal reads it back at that same position.
			os.marshal(buff);
			os.marshal(require_goods);
			os.marshal(encounterprivate);
			os.marshal(encountershare);
			os.marshal(astrologyplayer);
			os.marshal(wedbless);
			os.marshal(wedend);
			os.marshal(referrer);
			os.marshal(mailcontentmodifyname);
			// former_names, a vector of FormerNameInfo, is written here, well before
			// formername_info, which holds a single DBFormerNameInfo. The two are separate fields
			// in separate slots and must not be swapped.
			os.marshal(former_names);
			os.marshal(multiday_login);
			os.marshal(activity_multiday_login);
			// musicscores, the third vector field, is written between activity_multiday_login and
			// activity_open_server.
			os.marshal(musicscores);
			os.marshal(activity_open_server);
			os.marshal(activity_maintain_compensation);
			os.marshal(signup_status);
			os.marshal(stage_challenge_letter);
			os.marshal(stage);
			os.marshal(stage_info);
			os.marshal(stage_rank);
			os.marshal(roleid_and_name);
			os.marshal(activity_maintain_charge);
			os.marshal(activity_maintain_comsume);
			os.marshal(role_commend);
			os.marshal(activity_continunous_login);
			os.marshal(accumulate_login_status);
			os.marshal(faction_invite_content);
			os.marshal(lover_data);
			os.marshal(formername_info);
			os.marshal(qualifiedplayer);
			os.marshal(dancequestion);
			os.marshal(arena);
			os.marshal(arena_rank);
			os.marshal(arena_champion);
			os.marshal(arena_info);
			os.marshal(arena_music);
			os.marshal(cbabycommoninfo);
			os.marshal(cbabysbriefinfo);
			os.marshal(gbabystage1info);
			os.marshal(gbabystage2info);
			os.marshal(gbabystage3info);
			os.marshal(gbabystage4info);
			os.marshal(messagebabybirth);
			os.marshal(babyroominfo);
			os.marshal(cbabystage4extrainfo);
			os.marshal(gbabyworkinfo);
			os.marshal(cquizcommoninfo);
			os.marshal(dquizroleinfo);
			// cquizhistoryinfo is the last field written. Whatever the caller writes to os
			// afterwards follows directly after it.
			os.marshal(cquizhistoryinfo);

			// Returning os lets the caller keep writing to the same stream after this message.
			return os;
		}

		/// <summary>
		/// Reads every field from os in the order marshal wrote them. The result of each
		/// os.unmarshal call is not assigned, so the decoded data goes into the objects already
		/// held in the fields. This relies on the constructor or Clone having set every field to an
		/// object first.
		/// </summary>
		public override OctetsStream unmarshal(OctetsStream os)
		{
			
			// pos_info is read first because marshal writes it first. Each following line must
			// match the marshal line at the same position.
			os.unmarshal(pos_info);
			os.unmarshal(move_info);
			os.unmarshal(stopmove_info);
			os.unmarshal(roomrole_info);
			os.unmarshal(roombrief_info);
			os.unmarshal(playerdance_info);
			os.unmarshal(texture_data);
			os.unmarshal(equip_content);
			os.unmarshal(customized_content);
			os.unmarshal(cosmetics_content);
			os.unmarshal(player_brief_info);
			os.unmarshal(item_pos_loc);
			os.unmarshal(g_inventory);
			os.unmarshal(shopping_detail);
			os.unmarshal(taskdatadetail);
			os.unmarshal(tasklog);
			os.unmarshal(taskinfo);
			os.unmarshal(taskreward);
			os.unmarshal(rewarditem);
			os.unmarshal(pvpaerarole);
			os.unmarshal(pvprole);
			os.unmarshal(gpkresult);
			os.unmarshal(lovershare);
			os.unmarshal(lovership);
			os.unmarshal(roomactioninfo);
			os.unmarshal(invationroomdancearg);
			os.unmarshal(danceroleinfo);
			os.unmarshal(vipprivilege);
			os.unmarshal(astrology);
			os.unmarshal(collect);
			os.unmarshal(client_achievement);
			// buff is read back at the same position it was written, after client_achievement and
			// before require_goods.
			os.unmarshal(buff);
			os.unmarshal(require_goods);
			os.unmarshal(encounterprivate);
			os.unmarshal(encountershare);
			os.unmarshal(astrologyplayer);
			os.unmarshal(wedbless);
			os.unmarshal(wedend);
			os.unmarshal(referrer);
			os.unmarshal(mailcontentmodifyname);
			// former_names and musicscores, the other two vector fields, are read at the positions
			// marshal gives them: after mailcontentmodifyname, and after activity_multiday_login.
			os.unmarshal(former_names);
			os.unmarshal(multiday_login);
			os.unmarshal(activity_multiday_login);
			os.unmarshal(musicscores);
			os.unmarshal(activity_open_server);
			os.unmarshal(activity_maintain_compensation);
			os.unmarshal(signup_status);
			os.unmarshal(stage_challenge_letter);
			os.unmarshal(stage);
			os.unmarshal(stage_info);
			os.unmarshal(stage_rank);
			os.unmarshal(roleid_and_name);
			os.unmarshal(activity_maintain_charge);
			os.unmarshal(activity_maintain_comsume);
			os.unmarshal(role_commend);
			os.unmarshal(activity_continunous_login);
			os.unmarshal(accumulate_login_status);
			os.unmarshal(faction_invite_content);
			os.unmarshal(lover_data);
			os.unmarshal(formername_info);
			os.unmarshal(qualifiedplayer);
			os.unmarshal(dancequestion);
			os.unmarshal(arena);
			os.unmarshal(arena_rank);
			os.unmarshal(arena_champion);
			os.unmarshal(arena_info);
			os.unmarshal(arena_music);
			os.unmarshal(cbabycommoninfo);
			os.unmarshal(cbabysbriefinfo);
			os.unmarshal(gbabystage1info);
			os.unmarshal(gbabystage2info);
			os.unmarshal(gbabystage3info);
			os.unmarshal(gbabystage4info);
			os.unmarshal(messagebabybirth);
			os.unmarshal(babyroominfo);
			os.unmarshal(cbabystage4extrainfo);
			os.unmarshal(gbabyworkinfo);
			os.unmarshal(cquizcommoninfo);
			os.unmarshal(dquizroleinfo);
			// cquizhistoryinfo is read last, mirroring marshal. Any bytes left in os after it
			// belong to whatever the caller reads next.
			os.unmarshal(cquizhistoryinfo);

			// Returns the same stream after the bytes of this message, so the caller can keep
			// reading from it.
			return os;
		}
	}
}
