/*
 * Holds a role's profile: identity, appearance, lifecycle times, equipment and restrictions,
 * relationship, faction, guest and VIP flags, and invitation codes. Its thirty fields are
 * serialized strictly by position. marshal writes them in declaration order, including the
 * GInventory and GRoleForbid vectors and several variable-length Octets, and unmarshal must read
 * the exact same sequence with the same types. Clone copies value fields directly and sends Octets
 * and vector fields through their own Clone methods. Any field added or moved must be changed in
 * the constructor, Clone, marshal and unmarshal together.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
    public class GRoleInfo:MarshalData
    {
        public long  id; //用户角色唯一的id(主角色id）
        public int  server_id; //角色所在区的id
        public Octets  name; //角色名称,必须用Unicode编码, 即utf-16le
        public byte  gender; //性别 0,1
        public byte  occupation; //职业 由于为了成长兼容和创建3个不同种族，特殊调整:菲拉女性的职业id并不是跟着女性列表走，而是挂在了第一个菲拉职业上
        /// <summary>
        /// level is an int in this record, whereas GFriendInfo and GFriendExtraInfo carry level as
        /// a short, so copying a value into those records needs a narrowing cast.
        /// </summary>
        public int  level; //等级
        public byte  equip_hide_mask; //装备隐藏掩码
        public RpcDataVector<GInventory>  equipment; //玩家装备的各种物品
        public sbyte  status; //玩家角色状态 （undelete-1正常、unuse-0）
        public int  create_time; //角色创建时间
        public int  delete_time; //角色生命状态改变的时间:undelete=删除或者禁封，unuse恢复或者解除禁封
        public int  lastlogin_time; //最后一次玩家角色登陆的时间戳
        public RpcDataVector<GRoleForbid>  forbid; //角色多种禁止(神游,交易,说话)
        public long  lover; //恋人角色的 角色 ID，恋人 ID
        public byte  lover_type; //恋人关系类型

        public Octets  config_data; //角色个性化配置数据，目前前端自定义了一个二进制结构
        // config_data 顺序
        // complaint_index  1  byte
        // others           xx bytes

        public Octets  help_states; //辅助模块状态数据，用于记录各种帮助提示框的启用标记(哪些已用，哪些未用)
        /// <summary>
        /// hide_mask is a signed byte, unlike the unsigned equip_hide_mask, and each is written and
        /// read with its own overload. An sbyte cannot hold the 128 to 255 range that a byte mask
        /// can.
        /// </summary>
        public sbyte  hide_mask; //角色所在国家、帮派等隐藏信息的掩码
        public byte  age;
        public Octets  signature;
        public sbyte  constellation;
        public long  factionid; //所在帮派的id
        public sbyte  factiontitle; //帮派头衔
        public sbyte  isguest; //是否是游客
        public int vip_level; //vip等级

        public sbyte blood_type;  //血型 1A 2B 3AB 4O
        public Octets invation_code;  //本号的邀请码
        public Octets invited_code;   //被邀请时使用的邀请码
        public sbyte invation_mask;   //是否领取过过《干将》孵化码和礼包
        public sbyte is_first_cashadded;   //充值奖励是否领取过
        
        public GRoleInfo()
        {
            id = 0;
            server_id = 0;
            name = new Octets();
            gender = 0;
            occupation = 0;
            level = 0;
            equip_hide_mask = 0;
            equipment = new RpcDataVector<GInventory>();
            status = 0;
            create_time = 0;
            delete_time = 0;
            lastlogin_time = 0;
            forbid = new RpcDataVector<GRoleForbid>();
            lover = 0;
            lover_type = 0;
            config_data = new Octets();
            help_states = new Octets();
            hide_mask = 0;
            age = 0;
            signature = new Octets();
            constellation = 0;
            factionid = 0;
            factiontitle = 0;
            isguest = 0;
			vip_level = 0;
            blood_type = 0;
            invation_code = new Octets();
            invited_code = new Octets();
            invation_mask = 0;
            is_first_cashadded = 0;
        }
        
        
        public override object Clone()
        {
            GRoleInfo o = new GRoleInfo();
            o.id = id;
            o.server_id = server_id;
            o.name = (Octets)name.Clone();
            o.gender = gender;
            o.occupation = occupation;
            o.level = level;
            o.equip_hide_mask = equip_hide_mask;
            // equipment and forbid are cloned as whole vectors rather than element by element
            // here, so how deep that copy goes is decided by the vector's Clone.
            o.equipment = (RpcDataVector<GInventory>)equipment.Clone();
            o.status = status;
            o.create_time = create_time;
            o.delete_time = delete_time;
            o.lastlogin_time = lastlogin_time;
            o.forbid = (RpcDataVector<GRoleForbid>)forbid.Clone();
            o.lover = lover;
            o.lover_type = lover_type;
            o.config_data = (Octets)config_data.Clone();
            o.help_states = (Octets)help_states.Clone();
            o.hide_mask = hide_mask;
            o.age = age;
            o.signature = (Octets)signature.Clone();
            o.constellation = constellation;
            o.factionid = factionid;
            o.factiontitle = factiontitle;
            o.isguest = isguest;
			o.vip_level = vip_level;
            o.blood_type = blood_type;
            o.invation_code = (Octets)invation_code.Clone();
            o.invited_code = (Octets)invited_code.Clone();
            o.invation_mask = invation_mask;
            o.is_first_cashadded = is_first_cashadded;
        	return o;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(id);
            os.marshal(server_id);
            os.marshal(name);
            os.marshal(gender);
            os.marshal(occupation);
            os.marshal(level);
            os.marshal(equip_hide_mask);
            // The equipment vector is written inline at this point, so every GInventory it holds,
            // each with its own variable-length data, comes before status in the stream.
            os.marshal(equipment);
            os.marshal(status);
            os.marshal(create_time);
            os.marshal(delete_time);
            os.marshal(lastlogin_time);
            // forbid likewise embeds its GRoleForbid entries here, between lastlogin_time and
            // lover.
            os.marshal(forbid);
            os.marshal(lover);
            os.marshal(lover_type);
            os.marshal(config_data);
            os.marshal(help_states);
            os.marshal(hide_mask);
            os.marshal(age);
            os.marshal(signature);
            os.marshal(constellation);
            os.marshal(factionid);
            os.marshal(factiontitle);
            os.marshal(isguest);
			os.marshal(vip_level);
            os.marshal(blood_type);
            os.marshal(invation_code);
            os.marshal(invited_code);
            os.marshal(invation_mask);
            os.marshal(is_first_cashadded);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            id = os.unmarshal_long();
            server_id = os.unmarshal_int();
            name = os.unmarshal_Octets();
            gender = os.unmarshal_byte();
            occupation = os.unmarshal_byte();
            level = os.unmarshal_int();
            equip_hide_mask = os.unmarshal_byte();
            // Vectors are filled in place through os.unmarshal, whereas Octets fields such as name
            // are replaced with the value returned by unmarshal_Octets.
            os.unmarshal(equipment);
            // status is read with unmarshal_sbyte so that negative values survive. It must stay in
            // step with the sbyte overload used in marshal.
            status = os.unmarshal_sbyte();
            create_time = os.unmarshal_int();
            delete_time = os.unmarshal_int();
            lastlogin_time = os.unmarshal_int();
            os.unmarshal(forbid);
            lover = os.unmarshal_long();
            lover_type = os.unmarshal_byte();
            // config_data and help_states are consecutive Octets, each read whole. The inner
            // layout noted above config_data is not parsed here.
            config_data = os.unmarshal_Octets();
            help_states = os.unmarshal_Octets();
            hide_mask = os.unmarshal_sbyte();
            age = os.unmarshal_byte();
            signature = os.unmarshal_Octets();
            constellation = os.unmarshal_sbyte();
            factionid = os.unmarshal_long();
            factiontitle = os.unmarshal_sbyte();
            isguest = os.unmarshal_sbyte();
			vip_level = os.unmarshal_int();
            // The last five reads, blood_type, invation_code, invited_code, invation_mask and
            // is_first_cashadded, mix sbyte and Octets exactly as marshal wrote them.
            blood_type = os.unmarshal_sbyte();
            invation_code = os.unmarshal_Octets();
            invited_code = os.unmarshal_Octets();
            invation_mask = os.unmarshal_sbyte();
            // is_first_cashadded is the final field read, so anything appended to marshal after it
            // must be appended here too, with the same type.
            is_first_cashadded = os.unmarshal_sbyte();
            return os;
        }
    }
}
