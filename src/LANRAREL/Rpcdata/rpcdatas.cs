/*
 * Defines the RPC payload records. Each class derives from MarshalData and has a no-argument
 * constructor that gives every field a zero or a new Octets or vector, a Clone that builds a fresh
 * instance, and a marshal/unmarshal pair that writes and then reads the fields through an
 * OctetsStream in one fixed order. Several records nest others: Mail holds a MailHeader and a
 * MailBody, MailBody and MailBox hold vectors of records, and LineFriendInfo and LoverShip carry
 * vectors. Both directions return the stream they were given, so several records can be chained on
 * one stream.
 */
using LANRAREL.Common;
/** @file rpcdatas.cs
 */
 
namespace LANRAREL.Rpcdata
{
	/// <summary>
	/// Role entry for a hall. On the wire it is the id, the room, the name bytes, a one-byte gender
	/// and a two-byte level, in that order.
	/// </summary>
	public class HallRoleInfo : MarshalData
	{
		public long roleid;	// 角色ID
		public int roomid;	// 房间ID
		public Octets name;	// 角色名
		public byte gender;
		public short level;

		/// <summary>
		/// Starting name as a new Octets means a freshly built instance can be marshalled at once
		/// without a null name.
		/// </summary>
		public HallRoleInfo ()
		{
			roleid = 0L;
			roomid = 0;
			name = new Octets ();
			gender = 0;
			level = 0;
		}

		/// <summary>
		/// Value fields are assigned directly. The name goes through Octets.Clone, so the new
		/// record is not handed the same name reference.
		/// </summary>
		public override object Clone ()
		{
			return new HallRoleInfo () {
				roleid = roleid,
				roomid = roomid,
				name = (Octets)name.Clone (),
				gender = gender,
				level = level,
			};
		}

		/// <summary>
		/// Field order and widths here define the format: 8, 4, the Octets encoding, 1 and 2 bytes.
		/// Any reorder or type change must be made in unmarshal too, or every field after the
		/// change is read from the wrong offset.
		/// </summary>
		public override OctetsStream marshal (OctetsStream os)
		{
			os.marshal (roleid);
			os.marshal (roomid);
			os.marshal (name);
			os.marshal (gender);
			os.marshal (level);
			return os;
		}

		/// <summary>
		/// Reads strictly in marshal's order. The name field is replaced by the Octets the stream
		/// returns, so a reference someone kept to the old name no longer reflects this record.
		/// </summary>
		public override OctetsStream unmarshal (OctetsStream os)
		{
			roleid = os.unmarshal_long ();
			roomid = os.unmarshal_int ();
			name = os.unmarshal_Octets ();
			gender = os.unmarshal_byte ();
			level = os.unmarshal_short ();
			return os;
		}
    }	// end of class HallRoleInfo

	/// <summary>
	/// Wraps a single int so that a bare number can travel wherever a MarshalData is expected.
	/// </summary>
	public class Integer : MarshalData
	{
		public int value;

		public Integer ()
		{
			value = 0;
		}

		public override object Clone ()
		{
			return new Integer () {
				value = value,
			};
		}

		/// <summary>
		/// Writes only the four-byte value. unmarshal below reads exactly that back, so the
		/// record's size on the wire is one int.
		/// </summary>
		public override OctetsStream marshal (OctetsStream os)
		{
			os.marshal (value);
			return os;
		}

		public override OctetsStream unmarshal (OctetsStream os)
		{
			value = os.unmarshal_int ();
			return os;
		}
    }	// end of class Integer

	/// <summary>
	/// Invitation payload. Unlike most records here, it starts with the variable-length inviter
	/// name and not a fixed-width id, so the four ints that follow sit at offsets that depend on
	/// the name's length.
	/// </summary>
	public class InvationRoomDanceArg : MarshalData
	{
		public Octets invitername;	// 邀请者昵称
		public int hallid;
		public int roomid;	// 房间id
		public int mode;	// 模式
		public int music;	// 选择的音乐

		public InvationRoomDanceArg ()
		{
			invitername = new Octets ();
			hallid = 0;
			roomid = 0;
			mode = 0;
			music = 0;
		}

		public override object Clone ()
		{
			return new InvationRoomDanceArg () {
				invitername = (Octets)invitername.Clone (),
				hallid = hallid,
				roomid = roomid,
				mode = mode,
				music = music,
			};
		}

		/// <summary>
		/// Order is name, hallid, roomid, mode, music. All four numbers are ints, so swapping two
		/// of them would still parse but would silently mix up their meanings.
		/// </summary>
		public override OctetsStream marshal (OctetsStream os)
		{
			os.marshal (invitername);
			os.marshal (hallid);
			os.marshal (roomid);
			os.marshal (mode);
			os.marshal (music);
			return os;
		}

		/// <summary>
		/// Must stay field-for-field in step with marshal above. The name is replaced, and the four
		/// ints are read in the same sequence.
		/// </summary>
		public override OctetsStream unmarshal (OctetsStream os)
		{
			invitername = os.unmarshal_Octets ();
			hallid = os.unmarshal_int ();
			roomid = os.unmarshal_int ();
			mode = os.unmarshal_int ();
			music = os.unmarshal_int ();
			return os;
		}
    }	// end of class InvationRoomDanceArg

    /// <summary>
    /// Location of an item as two ints. item_locate selects the container and pos is the slot
    /// inside it.
    /// </summary>
    public class ItemPosLoc : MarshalData
    {
        public int pos;  //物品在背包中的位置
        public int item_locate;  //--0-背包 1--仓库
        public ItemPosLoc()
        {
            pos = 0;
            item_locate = 0;
        }
        public override object Clone()
        {
            return new ItemPosLoc()
            {
                pos = pos,
                item_locate = item_locate,
            };
        }

        /// <summary>
        /// pos is written before item_locate, and unmarshal reads them back in that same order.
        /// </summary>
        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(pos);
            os.marshal(item_locate);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            pos = os.unmarshal_int();
            item_locate = os.unmarshal_int();
            return os;
        }
    }

	/// <summary>
	/// Friend entry that carries a nested vector of role identities between the player id and the
	/// numeric fields.
	/// </summary>
	public class LineFriendInfo : MarshalData
	{
		public Octets line_playerid;
		public RpcDataVector<RoleIdentity> rolelist;	// 角色ID列表
		public long last_online_time;
		public int isfriend;
		public int callback_flag;	// 传回参数，由提交者使用

		public LineFriendInfo ()
		{
			line_playerid = new Octets ();
			rolelist = new RpcDataVector<RoleIdentity> ();
			last_online_time = 0L;
			isfriend = 0;
			callback_flag = 0;
		}

		/// <summary>
		/// The vector is cloned through its own Clone and cast back to the typed vector. A plain
		/// assignment would leave both records sharing one list.
		/// </summary>
		public override object Clone ()
		{
			return new LineFriendInfo () {
				line_playerid = (Octets)line_playerid.Clone (),
				rolelist = (RpcDataVector<RoleIdentity>)rolelist.Clone (),
				last_online_time = last_online_time,
				isfriend = isfriend,
				callback_flag = callback_flag,
			};
		}

		/// <summary>
		/// The vector is written in the middle of the record. The long and two ints after it are
		/// located only by fully consuming the vector's encoding on the way back.
		/// </summary>
		public override OctetsStream marshal (OctetsStream os)
		{
			os.marshal (line_playerid);
			os.marshal (rolelist);
			os.marshal (last_online_time);
			os.marshal (isfriend);
			os.marshal (callback_flag);
			return os;
		}

		public override OctetsStream unmarshal (OctetsStream os)
		{
			line_playerid = os.unmarshal_Octets ();
			// The result is not assigned, so this call relies on filling the rolelist instance
			// already held. That instance comes from the constructor or a previous value and must
			// not be null.
			os.unmarshal (rolelist);
			last_online_time = os.unmarshal_long ();
			isfriend = os.unmarshal_int ();
			callback_flag = os.unmarshal_int ();
			return os;
		}
    }	// end of class LineFriendInfo

	/// <summary>
	/// Ranking entry. gender is a signed byte here, while HallRoleInfo uses an unsigned byte, so
	/// each type must be read with its own matching call.
	/// </summary>
	public class LineFriendRank : MarshalData
	{
		public Octets line_playerid;
		public int rank;	// 排名
		public int max_stage_score;	// 最高分数
		public long roleid;	// 角色ID
		public int serverid;	// 大区ID
		public sbyte gender;	// 角色性别
		public int vip_level;	// vip等级

		public LineFriendRank ()
		{
			line_playerid = new Octets ();
			rank = 0;
			max_stage_score = 0;
			roleid = 0L;
			serverid = 0;
			gender = 0;
			vip_level = 0;
		}

		public override object Clone ()
		{
			return new LineFriendRank () {
				line_playerid = (Octets)line_playerid.Clone (),
				rank = rank,
				max_stage_score = max_stage_score,
				roleid = roleid,
				serverid = serverid,
				gender = gender,
				vip_level = vip_level,
			};
		}

		/// <summary>
		/// Seven fields: Octets, int, int, long, int, sbyte, int. The single-byte gender sits
		/// between two ints, so the record has no fixed alignment.
		/// </summary>
		public override OctetsStream marshal (OctetsStream os)
		{
			os.marshal (line_playerid);
			os.marshal (rank);
			os.marshal (max_stage_score);
			os.marshal (roleid);
			os.marshal (serverid);
			os.marshal (gender);
			os.marshal (vip_level);
			return os;
		}

		/// <summary>
		/// Mirrors marshal exactly. gender uses unmarshal_sbyte because marshal received an sbyte.
		/// </summary>
		public override OctetsStream unmarshal (OctetsStream os)
		{
			line_playerid = os.unmarshal_Octets ();
			rank = os.unmarshal_int ();
			max_stage_score = os.unmarshal_int ();
			roleid = os.unmarshal_long ();
			serverid = os.unmarshal_int ();
			gender = os.unmarshal_sbyte ();
			vip_level = os.unmarshal_int ();
			return os;
		}
    }	// end of class LineFriendRank
	
	/// <summary>
	/// Line descriptor: an int id followed by two Octets values, name and attribute, whose contents
	/// are opaque bytes here.
	/// </summary>
	public class LineInfo : MarshalData 
   	{
		public int id;
		public Octets name;
		public Octets attribute;

		public LineInfo ()
		{
			id = 0;
			name = new Octets ();
			attribute = new Octets ();
		}

		public override object Clone ()
		{
			return new LineInfo () {
				id = id,
				name = (Octets)name.Clone (),
				attribute = (Octets)attribute.Clone (),
			};
		}

		/// <summary>
		/// The id goes first, then name, then attribute. The two Octets fields are adjacent, so
		/// reversing them in only one direction would swap them without any parse error.
		/// </summary>
		public override OctetsStream marshal (OctetsStream os)
		{
			os.marshal (id);
			os.marshal (name);
			os.marshal (attribute);
			return os;
		}

		public override OctetsStream unmarshal (OctetsStream os)
		{
			id = os.unmarshal_int ();
			name = os.unmarshal_Octets ();
			attribute = os.unmarshal_Octets ();
			return os;
		}
    }	// end of class LineInfo

	/// <summary>
	/// Single-field record carrying the player id as raw Octets, the same type used for
	/// line_playerid in LineFriendInfo and LineFriendRank.
	/// </summary>
	public class LinePlayerID : MarshalData
	{
		public Octets line_playerid;

		public LinePlayerID ()
		{
			line_playerid = new Octets ();
		}

		public override object Clone ()
		{
			return new LinePlayerID () {
				line_playerid = (Octets)line_playerid.Clone (),
			};
		}

		public override OctetsStream marshal (OctetsStream os)
		{
			os.marshal (line_playerid);
			return os;
		}

		/// <summary>
		/// The Octets is replaced rather than filled, so the constructor's initial value is
		/// discarded on every read.
		/// </summary>
		public override OctetsStream unmarshal (OctetsStream os)
		{
			line_playerid = os.unmarshal_Octets ();
			return os;
		}
    }	// end of class LinePlayerID

	/// <summary>
	/// Single-field record holding a role id as a long, written and read as eight bytes.
	/// </summary>
	public class LineRoleID : MarshalData
	{
		public long line_roleid;	// 角色的ID

		public LineRoleID ()
		{
			line_roleid = 0L;
		}

		public override object Clone ()
		{
			return new LineRoleID () {
				line_roleid = line_roleid,
			};
		}

		public override OctetsStream marshal (OctetsStream os)
		{
			os.marshal (line_roleid);
			return os;
		}

		public override OctetsStream unmarshal (OctetsStream os)
		{
			line_roleid = os.unmarshal_long ();
			return os;
		}
    }	// end of class LineRoleID

	/// <summary>
	/// Role summary: long id, int server, Octets name and signed-byte gender.
	/// </summary>
	public class LineRoleInfo : MarshalData
	{
		public long roleid;	// 角色ID
		public int serverid;	// 大区ID
		public Octets rolename;	// 角色名
		public sbyte gender;	// 角色性别

		public LineRoleInfo ()
		{
			roleid = 0L;
			serverid = 0;
			rolename = new Octets ();
			gender = 0;
		}

		public override object Clone ()
		{
			return new LineRoleInfo () {
				roleid = roleid,
				serverid = serverid,
				rolename = (Octets)rolename.Clone (),
				gender = gender,
			};
		}

		/// <summary>
		/// The name is written between the int server id and the one-byte gender, so the gender's
		/// position depends on the name length.
		/// </summary>
		public override OctetsStream marshal (OctetsStream os)
		{
			os.marshal (roleid);
			os.marshal (serverid);
			os.marshal (rolename);
			os.marshal (gender);
			return os;
		}

		public override OctetsStream unmarshal (OctetsStream os)
		{
			roleid = os.unmarshal_long ();
			serverid = os.unmarshal_int ();
			rolename = os.unmarshal_Octets ();
			gender = os.unmarshal_sbyte ();
			return os;
		}
    }	// end of class LineRoleInfo
	
	/// <summary>
	/// Couple record in which each partner's long id is immediately followed by that partner's
	/// name, giving the interleaved order id1, name1, id2, name2.
	/// </summary>
	public class LoverData : MarshalData 
    {
		public long lover1;
		public Octets name1;
		public long lover2;
		public Octets name2;

		public LoverData ()
		{
			lover1 = 0L;
			name1 = new Octets ();
			lover2 = 0L;
			name2 = new Octets ();
		}

		public override object Clone ()
		{
			return new LoverData () {
				lover1 = lover1,
				name1 = (Octets)name1.Clone (),
				lover2 = lover2,
				name2 = (Octets)name2.Clone (),
			};
		}

		public override OctetsStream marshal (OctetsStream os)
		{
			os.marshal (lover1);
			os.marshal (name1);
			os.marshal (lover2);
			os.marshal (name2);
			return os;
		}

		/// <summary>
		/// Reads in the interleaved order. Putting both ids first would misread the first name's
		/// bytes as the second id.
		/// </summary>
		public override OctetsStream unmarshal (OctetsStream os)
		{
			lover1 = os.unmarshal_long ();
			name1 = os.unmarshal_Octets ();
			lover2 = os.unmarshal_long ();
			name2 = os.unmarshal_Octets ();
			return os;
		}
    }	// end of class LoverData

	/// <summary>
	/// Two ints, wed_id and then wed_time, with no variable-length parts, so the encoded size does
	/// not vary.
	/// </summary>
	public class LoverShare : MarshalData 
	{
		public int wed_id;	// 分享的结婚详细信息id
		public int wed_time;	// 分享的时间

		public LoverShare ()
		{
			wed_id = 0;
			wed_time = 0;
		}

		public override object Clone ()
		{
			return new LoverShare () {
				wed_id = wed_id,
				wed_time = wed_time,
			};
		}

		public override OctetsStream marshal (OctetsStream os)
		{
			os.marshal (wed_id);
			os.marshal (wed_time);
			return os;
		}

		public override OctetsStream unmarshal (OctetsStream os)
		{
			wed_id = os.unmarshal_int ();
			wed_time = os.unmarshal_int ();
			return os;
		}
    }	// end of class LoverShare

	/// <summary>
	/// Partner relationship state. love_value and affection are unsigned ints, so they range from 0
	/// to 4294967295 and can never be negative.
	/// </summary>
	public class LoverShip : MarshalData
	{
		public long lover;
		public uint love_value;	// 亲密度
		public byte type;	// 0=未婚 1=已婚
		public int active_portrait_actionid;	// 伴侣传情效果ID
		public RpcDataVector<PortraitAction> own_portrait_actionids;	// 已拥有的伴侣传情动作
		public uint affection;	// 亲昵度
		public short ring_level;	// 婚戒的等级
		public short active_ring_level;	// 当前正在激活的婚戒的等级
		public byte ring_status;	// 婚戒效果的状态
		public byte ring_need_notify_keep;	// 是否需要回调notify消息区分keep和send

		public LoverShip ()
		{
			lover = 0L;
			love_value = 0u;
			type = 0;
			active_portrait_actionid = 0;
			own_portrait_actionids = new RpcDataVector<PortraitAction> ();
			affection = 0u;
			ring_level = 0;
			active_ring_level = 0;
			ring_status = 0;
			ring_need_notify_keep = 0;
		}

		/// <summary>
		/// The action vector is the only reference-type field, and it is cloned through its own
		/// Clone. The other nine fields are copied by value.
		/// </summary>
		public override object Clone ()
		{
			return new LoverShip () {
				lover = lover,
				love_value = love_value,
				type = type,
				active_portrait_actionid = active_portrait_actionid,
				own_portrait_actionids = (RpcDataVector<PortraitAction>)own_portrait_actionids.Clone (),
				affection = affection,
				ring_level = ring_level,
				active_ring_level = active_ring_level,
				ring_status = ring_status,
				ring_need_notify_keep = ring_need_notify_keep,
			};
		}

		/// <summary>
		/// Ten fields with the vector fifth. Everything from affection onward can be read back
		/// correctly only if the vector's length and elements are consumed exactly.
		/// </summary>
		public override OctetsStream marshal (OctetsStream os)
		{
			os.marshal (lover);
			os.marshal (love_value);
			os.marshal (type);
			os.marshal (active_portrait_actionid);
			os.marshal (own_portrait_actionids);
			os.marshal (affection);
			os.marshal (ring_level);
			os.marshal (active_ring_level);
			os.marshal (ring_status);
			os.marshal (ring_need_notify_keep);
			return os;
		}

		public override OctetsStream unmarshal (OctetsStream os)
		{
			lover = os.unmarshal_long ();
			love_value = os.unmarshal_uint ();
			type = os.unmarshal_byte ();
			active_portrait_actionid = os.unmarshal_int ();
			// The vector is filled in place rather than assigned, so own_portrait_actionids must
			// already hold an instance when unmarshal runs.
			os.unmarshal (own_portrait_actionids);
			affection = os.unmarshal_uint ();
			ring_level = os.unmarshal_short ();
			active_ring_level = os.unmarshal_short ();
			ring_status = os.unmarshal_byte ();
			ring_need_notify_keep = os.unmarshal_byte ();
			return os;
		}
    }	// end of class LoverShip

	/// <summary>
	/// Pairs a role id with an event id. The event id is an unsigned byte, so it holds values from
	/// 0 to 255.
	/// </summary>
	public class LuckyFriendInfo : MarshalData
	{
		public long roleid;	// 玩家roleid
		public byte eventid;	// 玩家触发的当日运势id

		public LuckyFriendInfo ()
		{
			roleid = 0L;
			eventid = 0;
		}

		public override object Clone ()
		{
			return new LuckyFriendInfo () {
				roleid = roleid,
				eventid = eventid,
			};
		}

		public override OctetsStream marshal (OctetsStream os)
		{
			os.marshal (roleid);
			os.marshal (eventid);
			return os;
		}

		public override OctetsStream unmarshal (OctetsStream os)
		{
			roleid = os.unmarshal_long ();
			eventid = os.unmarshal_byte ();
			return os;
		}
    }	// end of class LuckyFriendInfo

	/// <summary>
	/// Composite mail made of a header and a body, each a MarshalData of its own.
	/// </summary>
	public class Mail : MarshalData
	{
		public MailHeader head;	// 邮件头
		public MailBody body;	// 邮件体

		public Mail ()
		{
			head = new MailHeader ();
			body = new MailBody ();
		}

		/// <summary>
		/// Both parts go through their own Clone, which copies MailHeader's strings and MailBody's
		/// attachment vector in turn.
		/// </summary>
		public override object Clone ()
		{
			return new Mail () {
				head = (MailHeader)head.Clone (),
				body = (MailBody)body.Clone (),
			};
		}

		/// <summary>
		/// The header goes before the body. Each nested marshal writes its fields in its own order,
		/// so the mail's layout is the two layouts concatenated.
		/// </summary>
		public override OctetsStream marshal (OctetsStream os)
		{
			os.marshal (head);
			os.marshal (body);
			return os;
		}

		/// <summary>
		/// Both parts are filled in place with no assignment, so head and body must be non-null
		/// instances. The constructor provides them.
		/// </summary>
		public override OctetsStream unmarshal (OctetsStream os)
		{
			os.unmarshal (head);
			os.unmarshal (body);
			return os;
		}
    }	// end of class Mail

	/// <summary>
	/// One mail attachment: a state byte, item id and count, opaque detail bytes, then expiry,
	/// value and processing type as ints.
	/// </summary>
	public class MailAttachObject : MarshalData
	{
		public byte state;	// 道具状态
		public int itemid;	// 道具物品id
		public int itemnum;	// 道具个数
		public Octets data;	// 道具详细属性
		public int expire_date;	// 道具过期时间
		public int cash_count;	// 那些道具的价值
		public int proctype;	// 道具处理方式

		public MailAttachObject ()
		{
			state = 0;
			itemid = 0;
			itemnum = 0;
			data = new Octets ();
			expire_date = 0;
			cash_count = 0;
			proctype = 0;
		}

		public override object Clone ()
		{
			return new MailAttachObject () {
				state = state,
				itemid = itemid,
				itemnum = itemnum,
				data = (Octets)data.Clone (),
				expire_date = expire_date,
				cash_count = cash_count,
				proctype = proctype,
			};
		}

		/// <summary>
		/// The Octets data is the only variable-length field and sits fourth, so the last three
		/// ints are found only after its encoding.
		/// </summary>
		public override OctetsStream marshal (OctetsStream os)
		{
			os.marshal (state);
			os.marshal (itemid);
			os.marshal (itemnum);
			os.marshal (data);
			os.marshal (expire_date);
			os.marshal (cash_count);
			os.marshal (proctype);
			return os;
		}

		public override OctetsStream unmarshal (OctetsStream os)
		{
			state = os.unmarshal_byte ();
			itemid = os.unmarshal_int ();
			itemnum = os.unmarshal_int ();
			data = os.unmarshal_Octets ();
			expire_date = os.unmarshal_int ();
			cash_count = os.unmarshal_int ();
			proctype = os.unmarshal_int ();
			return os;
		}
    }	// end of class MailAttachObject

	/// <summary>
	/// Mail content plus attachments. The two currency amounts are unsigned ints, and the
	/// attachment list is written last.
	/// </summary>
	public class MailBody : MarshalData
	{
		public Octets content;	// 邮件的内容
		public uint attachmoney;	// 附件的游戏币数量
		public uint attachcash;	// 附件的点券数量
		public RpcDataVector<MailAttachObject> attachobject;	// 附件的道具列表

		public MailBody ()
		{
			content = new Octets ();
			attachmoney = 0u;
			attachcash = 0u;
			attachobject = new RpcDataVector<MailAttachObject> ();
		}

		public override object Clone ()
		{
			return new MailBody () {
				content = (Octets)content.Clone (),
				attachmoney = attachmoney,
				attachcash = attachcash,
				attachobject = (RpcDataVector<MailAttachObject>)attachobject.Clone (),
			};
		}

		public override OctetsStream marshal (OctetsStream os)
		{
			os.marshal (content);
			os.marshal (attachmoney);
			os.marshal (attachcash);
			os.marshal (attachobject);
			return os;
		}

		/// <summary>
		/// content is replaced from the stream, while attachobject is filled in place and so
		/// depends on the constructor's vector.
		/// </summary>
		public override OctetsStream unmarshal (OctetsStream os)
		{
			content = os.unmarshal_Octets ();
			attachmoney = os.unmarshal_uint ();
			attachcash = os.unmarshal_uint ();
			os.unmarshal (attachobject);
			return os;
		}
    }	// end of class MailBody

	/// <summary>
	/// Holds two mail vectors, system mails first and user mails second, and both are encoded in
	/// that order.
	/// </summary>
	public class MailBox : MarshalData
	{
		public RpcDataVector<Mail> sysmails;	// 系统邮件列表
		public RpcDataVector<Mail> usermails;	// 玩家邮件列表

		public MailBox ()
		{
			sysmails = new RpcDataVector<Mail> ();
			usermails = new RpcDataVector<Mail> ();
		}

		public override object Clone ()
		{
			return new MailBox () {
				sysmails = (RpcDataVector<Mail>)sysmails.Clone (),
				usermails = (RpcDataVector<Mail>)usermails.Clone (),
			};
		}

		public override OctetsStream marshal (OctetsStream os)
		{
			os.marshal (sysmails);
			os.marshal (usermails);
			return os;
		}

		/// <summary>
		/// Each vector is filled in place. The system list must be consumed entirely before the
		/// user list begins.
		/// </summary>
		public override OctetsStream unmarshal (OctetsStream os)
		{
			os.unmarshal (sysmails);
			os.unmarshal (usermails);
			return os;
		}
    }	// end of class MailBox

	/// <summary>
	/// Confirmation record. mailid is a short here and read with unmarshal_short, while MailHeader
	/// and MailID carry mailid as an int.
	/// </summary>
	public class MailConfirm : MarshalData
	{
		public int txnid;	// 事务ID
		public short mailid;	// 邮件ID
		public byte oper;	// 操作

		public MailConfirm ()
		{
			txnid = 0;
			mailid = 0;
			oper = 0;
		}

		public override object Clone ()
		{
			return new MailConfirm () {
				txnid = txnid,
				mailid = mailid,
				oper = oper,
			};
		}

		/// <summary>
		/// Writes 4, 2 and 1 bytes: txnid, mailid, oper.
		/// </summary>
		public override OctetsStream marshal (OctetsStream os)
		{
			os.marshal (txnid);
			os.marshal (mailid);
			os.marshal (oper);
			return os;
		}

		public override OctetsStream unmarshal (OctetsStream os)
		{
			txnid = os.unmarshal_int ();
			mailid = os.unmarshal_short ();
			oper = os.unmarshal_byte ();
			return os;
		}
    }	// end of class MailConfirm

	/// <summary>
	/// Rename notice made of two Octets names and an unsigned-byte gender.
	/// </summary>
	public class MailContentModifyName : MarshalData
	{
		public Octets former_name;	// 以前的名字
		public Octets new_name;	// 新的名字
		public byte gender;	// 性别

		public MailContentModifyName ()
		{
			former_name = new Octets ();
			new_name = new Octets ();
			gender = 0;
		}

		public override object Clone ()
		{
			return new MailContentModifyName () {
				former_name = (Octets)former_name.Clone (),
				new_name = (Octets)new_name.Clone (),
				gender = gender,
			};
		}

		public override OctetsStream marshal (OctetsStream os)
		{
			os.marshal (former_name);
			os.marshal (new_name);
			os.marshal (gender);
			return os;
		}

		/// <summary>
		/// The order is former_name, then new_name, then gender. Swapping the two names in one
		/// direction only would not fail, but it would reverse their meaning.
		/// </summary>
		public override OctetsStream unmarshal (OctetsStream os)
		{
			former_name = os.unmarshal_Octets ();
			new_name = os.unmarshal_Octets ();
			gender = os.unmarshal_byte ();
			return os;
		}
    }	// end of class MailContentModifyName

	/// <summary>
	/// Filter key: a long role id and an int type, written and read in that order.
	/// </summary>
	public class MailFilter : MarshalData
	{
		public long roleid;	// 玩家roleid
		public int type;

		public MailFilter ()
		{
			roleid = 0L;
			type = 0;
		}

		public override object Clone ()
		{
			return new MailFilter () {
				roleid = roleid,
				type = type,
			};
		}

		public override OctetsStream marshal (OctetsStream os)
		{
			os.marshal (roleid);
			os.marshal (type);
			return os;
		}

		public override OctetsStream unmarshal (OctetsStream os)
		{
			roleid = os.unmarshal_long ();
			type = os.unmarshal_int ();
			return os;
		}
    }	// end of class MailFilter

	/// <summary>
	/// Mail header. It mixes ints with two Octets, sendername third and title last.
	/// </summary>
	public class MailHeader : MarshalData
	{
		public int mailid;	// 邮件ID
		public int type;	// 0：玩家 - 玩家;  1: 系统 - 玩家
		public Octets sendername;	// 邮件发送者姓名
		public int attribute;	// 邮件的属性
		public int sendtime;	// 邮件发送时间
		public Octets title;	// 邮件的主题

		public MailHeader ()
		{
			mailid = 0;
			type = 0;
			sendername = new Octets ();
			attribute = 0;
			sendtime = 0;
			title = new Octets ();
		}

		public override object Clone ()
		{
			return new MailHeader () {
				mailid = mailid,
				type = type,
				sendername = (Octets)sendername.Clone (),
				attribute = attribute,
				sendtime = sendtime,
				title = (Octets)title.Clone (),
			};
		}

		public override OctetsStream marshal (OctetsStream os)
		{
			os.marshal (mailid);
			os.marshal (type);
			os.marshal (sendername);
			os.marshal (attribute);
			os.marshal (sendtime);
			os.marshal (title);
			return os;
		}

		/// <summary>
		/// Mirrors marshal. attribute and sendtime are read only after sendername has been
		/// consumed, so their offsets vary with the sender name length.
		/// </summary>
		public override OctetsStream unmarshal (OctetsStream os)
		{
			mailid = os.unmarshal_int ();
			type = os.unmarshal_int ();
			sendername = os.unmarshal_Octets ();
			attribute = os.unmarshal_int ();
			sendtime = os.unmarshal_int ();
			title = os.unmarshal_Octets ();
			return os;
		}
    }	// end of class MailHeader

	/// <summary>
	/// Identifies a mail by a long role id plus an int mail id.
	/// </summary>
	public class MailID : MarshalData
	{
		public long roleid;	// 玩家ID
		public int mailid;	// 邮件ID

		public MailID ()
		{
			roleid = 0L;
			mailid = 0;
		}

		public override object Clone ()
		{
			return new MailID () {
				roleid = roleid,
				mailid = mailid,
			};
		}

		public override OctetsStream marshal (OctetsStream os)
		{
			os.marshal (roleid);
			os.marshal (mailid);
			return os;
		}

		public override OctetsStream unmarshal (OctetsStream os)
		{
			roleid = os.unmarshal_long ();
			mailid = os.unmarshal_int ();
			return os;
		}
    }	// end of class MailID

	/// <summary>
	/// Names an item by its bag position and a count, both ints written in that order.
	/// </summary>
	public class MailItem : MarshalData
	{
		public int itempos;	// 背包的物品位置
		public int itemnum;	// 物品数量

		public MailItem ()
		{
			itempos = 0;
			itemnum = 0;
		}

		public override object Clone ()
		{
			return new MailItem () {
				itempos = itempos,
				itemnum = itemnum,
			};
		}

		public override OctetsStream marshal (OctetsStream os)
		{
			os.marshal (itempos);
			os.marshal (itemnum);
			return os;
		}

		public override OctetsStream unmarshal (OctetsStream os)
		{
			itempos = os.unmarshal_int ();
			itemnum = os.unmarshal_int ();
			return os;
		}
    }	// end of class MailItem

	/// <summary>
	/// Club member record with fifteen fields, plus an ordering method that is not part of the wire
	/// format.
	/// </summary>
	public class MemberInfo : MarshalData
	{
		public long roleid;	// 角色ID
		public Octets name;	// 角色名
		public sbyte gender;	// 性别
		public short level;	// 等级
		public byte title;	// 头衔
		public sbyte online;	// 在线标记:1在线,0不在线
		public int contribution_used;	// 贡献度
		public int contribution_total;	// 总贡献度
		public int logoff_time;	// 角色下线时间
		public Octets city;	// 位置信息
		public int signin_time;	// 上次签到信息
		public int signin_times;	// 总签到次数
		public int join_time;	// 家族入族时间
		public byte vip_level;	// vip等级
		public int server_id;	// 所在大区

		/// <summary>
		/// The club list order, greatest first: online members, then the higher title (the lower
		/// title number), then the larger total contribution, then the larger roleid.
		/// </summary>
		public int CompareTo(MemberInfo other)
		{
			// online is a signed byte, so an online member (1) compares greater than an offline
			// one (0), and that result decides before anything else.
			if (online != other.online) return online.CompareTo(other.online);
			// The operands are swapped, so a lower title number ranks greater. For example, with
			// A.title = 2 and B.title = 1, A.CompareTo(B) returns 1.CompareTo(2), which is
			// negative, so B ranks above A.
			if (title != other.title) return other.title.CompareTo(title);
			// Reached only when online and title match. A larger total contribution compares
			// greater, and contribution_used plays no part.
			if (contribution_total != other.contribution_total) return contribution_total.CompareTo(other.contribution_total);
			// Final tie-break on roleid, so two members compare equal only when all four keys
			// match. A null other throws as soon as online is read.
			return roleid.CompareTo(other.roleid);
		}

		public MemberInfo ()
		{
			roleid = 0L;
			name = new Octets ();
			gender = 0;
			level = 0;
			title = 0;
			online = 0;
			contribution_used = 0;
			contribution_total = 0;
			logoff_time = 0;
			city = new Octets ();
			signin_time = 0;
			signin_times = 0;
			join_time = 0;
			vip_level = 0;
			server_id = 0;
		}

		/// <summary>
		/// name and city are the two Octets fields, and both go through Clone. The thirteen value
		/// fields are copied as they are.
		/// </summary>
		public override object Clone ()
		{
			return new MemberInfo () {
				roleid = roleid,
				name = (Octets)name.Clone (),
				gender = gender,
				level = level,
				title = title,
				online = online,
				contribution_used = contribution_used,
				contribution_total = contribution_total,
				logoff_time = logoff_time,
				city = (Octets)city.Clone (),
				signin_time = signin_time,
				signin_times = signin_times,
				join_time = join_time,
				vip_level = vip_level,
				server_id = server_id,
			};
		}

		/// <summary>
		/// The widths differ field by field: long, Octets, sbyte, short, byte, sbyte, four ints,
		/// Octets, three ints, byte, int. Each unmarshal call below must use the same width in the
		/// same position.
		/// </summary>
		public override OctetsStream marshal (OctetsStream os)
		{
			os.marshal (roleid);
			os.marshal (name);
			os.marshal (gender);
			os.marshal (level);
			os.marshal (title);
			os.marshal (online);
			os.marshal (contribution_used);
			os.marshal (contribution_total);
			os.marshal (logoff_time);
			os.marshal (city);
			os.marshal (signin_time);
			os.marshal (signin_times);
			os.marshal (join_time);
			os.marshal (vip_level);
			os.marshal (server_id);
			return os;
		}

		/// <summary>
		/// The name and city Octets split the record into segments. A width error in any field
		/// before city misplaces everything after it.
		/// </summary>
		public override OctetsStream unmarshal (OctetsStream os)
		{
			roleid = os.unmarshal_long ();
			name = os.unmarshal_Octets ();
			gender = os.unmarshal_sbyte ();
			level = os.unmarshal_short ();
			title = os.unmarshal_byte ();
			online = os.unmarshal_sbyte ();
			contribution_used = os.unmarshal_int ();
			contribution_total = os.unmarshal_int ();
			logoff_time = os.unmarshal_int ();
			city = os.unmarshal_Octets ();
			signin_time = os.unmarshal_int ();
			signin_times = os.unmarshal_int ();
			join_time = os.unmarshal_int ();
			vip_level = os.unmarshal_byte ();
			server_id = os.unmarshal_int ();
			return os;
		}
    }	// end of class MemberInfo

	/// <summary>
	/// Birth notice holding two parents, each written as a long id, an Octets name and an
	/// unsigned-byte gender, parent1 first.
	/// </summary>
	public class MessageBabyBirth : MarshalData
	{
		public long parent1;	// 父母的roleid
		public Octets parent1_name;	// 父母角色名
		public byte parent1_gender;	// 性别
		public long parent2;
		public Octets parent2_name;
		public byte parent2_gender;

		public MessageBabyBirth ()
		{
			parent1 = 0L;
			parent1_name = new Octets ();
			parent1_gender = 0;
			parent2 = 0L;
			parent2_name = new Octets ();
			parent2_gender = 0;
		}

		public override object Clone ()
		{
			return new MessageBabyBirth () {
				parent1 = parent1,
				parent1_name = (Octets)parent1_name.Clone (),
				parent1_gender = parent1_gender,
				parent2 = parent2,
				parent2_name = (Octets)parent2_name.Clone (),
				parent2_gender = parent2_gender,
			};
		}

		public override OctetsStream marshal (OctetsStream os)
		{
			os.marshal (parent1);
			os.marshal (parent1_name);
			os.marshal (parent1_gender);
			os.marshal (parent2);
			os.marshal (parent2_name);
			os.marshal (parent2_gender);
			return os;
		}

		/// <summary>
		/// Reads the two parent triples in the same order, id then name then gender for parent1 and
		/// then for parent2.
		/// </summary>
		public override OctetsStream unmarshal (OctetsStream os)
		{
			parent1 = os.unmarshal_long ();
			parent1_name = os.unmarshal_Octets ();
			parent1_gender = os.unmarshal_byte ();
			parent2 = os.unmarshal_long ();
			parent2_name = os.unmarshal_Octets ();
			parent2_gender = os.unmarshal_byte ();
			return os;
		}
    }	// end of class MessageBabyBirth

	/// <summary>
	/// Move command: a role, three float target coordinates, an unsigned two-byte time, a signed
	/// two-byte speed and a one-byte mode.
	/// </summary>
	public class MoveInfo : MarshalData
	{
		public long roleid;	// 角色ID
		public float x;	// 目标点X坐标
		public float y;	// 目标点Y坐标
		public float z;	// 目标点Z坐标
		public ushort use_time;	// 消耗时间
		public short speed;	// 速度
		public byte move_mode;	// 移动方式

		public MoveInfo ()
		{
			roleid = 0L;
			x = 0f;
			y = 0f;
			z = 0f;
			use_time = 0;
			speed = 0;
			move_mode = 0;
		}

		public override object Clone ()
		{
			return new MoveInfo () {
				roleid = roleid,
				x = x,
				y = y,
				z = z,
				use_time = use_time,
				speed = speed,
				move_mode = move_mode,
			};
		}

		/// <summary>
		/// use_time is a ushort, so it holds values from 0 to 65535. speed is a signed short
		/// ranging from -32768 to 32767.
		/// </summary>
		public override OctetsStream marshal (OctetsStream os)
		{
			os.marshal (roleid);
			os.marshal (x);
			os.marshal (y);
			os.marshal (z);
			os.marshal (use_time);
			os.marshal (speed);
			os.marshal (move_mode);
			return os;
		}

		public override OctetsStream unmarshal (OctetsStream os)
		{
			roleid = os.unmarshal_long ();
			x = os.unmarshal_float ();
			y = os.unmarshal_float ();
			z = os.unmarshal_float ();
			use_time = os.unmarshal_ushort ();
			speed = os.unmarshal_short ();
			move_mode = os.unmarshal_byte ();
			return os;
		}
    }	// end of class MoveInfo

	/// <summary>
	/// obtain_reward_mask is carried as a 64-bit long and login_day_num as an unsigned byte, so the
	/// day count holds values from 0 to 255.
	/// </summary>
	public class MultiDayLogin : MarshalData
	{
		public long obtain_reward_mask;
		public byte login_day_num;	// 登陆天数

		public MultiDayLogin ()
		{
			obtain_reward_mask = 0L;
			login_day_num = 0;
		}

		public override object Clone ()
		{
			return new MultiDayLogin () {
				obtain_reward_mask = obtain_reward_mask,
				login_day_num = login_day_num,
			};
		}

		public override OctetsStream marshal (OctetsStream os)
		{
			os.marshal (obtain_reward_mask);
			os.marshal (login_day_num);
			return os;
		}

		public override OctetsStream unmarshal (OctetsStream os)
		{
			obtain_reward_mask = os.unmarshal_long ();
			login_day_num = os.unmarshal_byte ();
			return os;
		}
    }	// end of class MultiDayLogin

	/// <summary>
	/// Time-limited setting for one dance mode: two int timestamps bounding the period and an int
	/// vector of weekdays.
	/// </summary>
	public class MultipleRateChangeSummary : MarshalData
	{
		public int dance_mode;	// 舞蹈模式id
		public int start_timestamp;	// 起始时间戳
		public int end_timestamp;	// 结束时间戳
		public IntVector weekday_vector;	// 有效的星期

		public MultipleRateChangeSummary ()
		{
			dance_mode = 0;
			start_timestamp = 0;
			end_timestamp = 0;
			weekday_vector = new IntVector ();
		}

		public override object Clone ()
		{
			return new MultipleRateChangeSummary () {
				dance_mode = dance_mode,
				start_timestamp = start_timestamp,
				end_timestamp = end_timestamp,
				weekday_vector = (IntVector)weekday_vector.Clone (),
			};
		}

		public override OctetsStream marshal (OctetsStream os)
		{
			os.marshal (dance_mode);
			os.marshal (start_timestamp);
			os.marshal (end_timestamp);
			os.marshal (weekday_vector);
			return os;
		}

		/// <summary>
		/// The timestamps are read as plain ints. weekday_vector is filled in place, so it must
		/// already hold an instance, which the constructor supplies.
		/// </summary>
		public override OctetsStream unmarshal (OctetsStream os)
		{
			dance_mode = os.unmarshal_int ();
			start_timestamp = os.unmarshal_int ();
			end_timestamp = os.unmarshal_int ();
			os.unmarshal (weekday_vector);
			return os;
		}
    }	// end of class MultipleRateChangeSummary
}
