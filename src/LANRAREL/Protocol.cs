/*
 * Defines message classes for the LANRAREL command layer. Each class passes a fixed type number to
 * the Command base constructor and repeats it in COMMAND_TYPE. Every class sets its scalar fields
 * to zero and creates fresh nested Rpcdata or vector objects, so unmarshal can fill them in place.
 * marshal and unmarshal go through OctetsStream field by field in the same order, which keeps the
 * two sides compatible. Clone copies scalars by value and calls Clone on nested objects. In each
 * request and _Re reply pair the type numbers are adjacent, and the reply starts with an int
 * retcode.
 */
using LANRAREL.IO;
using LANRAREL.Common;

namespace LANRAREL
{
    /// <summary>
    /// Request carrying a single day_number byte. The 4101 passed to Command and the COMMAND_TYPE
    /// constant must stay equal. Because the field is a byte, only days 0 to 255 fit; an unchecked
    /// cast of 256 would send 0.
    /// </summary>
    public class AccumulateLoginObtainReward : Command
    {
        public AccumulateLoginObtainReward() : base(4101)
        {
            day_number = 0;
        }

        public byte day_number;
        public const int COMMAND_TYPE = 4101;
        public override object Clone()
        {
            var obj = new AccumulateLoginObtainReward();
            obj.day_number = day_number;
            return obj;
        }

        /// <summary>
        /// Writes one byte and returns the same stream so calls can be chained. unmarshal must read
        /// back the same width, which is why it uses unmarshal_byte rather than unmarshal_int.
        /// </summary>
        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(day_number);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            day_number = os.unmarshal_byte();
            return os;
        }
    }

    /// <summary>
    /// Reply to 4101. The int retcode comes first, then the echoed day_number, so a decoder that
    /// skipped retcode would read the day from the wrong position.
    /// </summary>
    public class AccumulateLoginObtainReward_Re : Command
    {
        public AccumulateLoginObtainReward_Re() : base(4102)
        {
            retcode = 0;
            day_number = 0;
        }

        public int retcode;
        public byte day_number;
        public const int COMMAND_TYPE = 4102;
        public override object Clone()
        {
            var obj = new AccumulateLoginObtainReward_Re();
            obj.retcode = retcode;
            obj.day_number = day_number;
            return obj;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(retcode);
            os.marshal(day_number);
            return os;
        }

        /// <summary>
        /// Reads an int and then a byte, exactly mirroring marshal. Swapping these two reads would
        /// shift every value decoded after them.
        /// </summary>
        public override OctetsStream unmarshal(OctetsStream os)
        {
            retcode = os.unmarshal_int();
            day_number = os.unmarshal_byte();
            return os;
        }
    }

    /// <summary>
    /// Carries one nested status record. The constructor allocates it, so neither Clone nor
    /// unmarshal starts from an unset field.
    /// </summary>
    public class AccumulateLoginStatusNotify : Command
    {
        public AccumulateLoginStatusNotify() : base(4103)
        {
            status = new Rpcdata.AccumulateLoginStatus();
        }

        public Rpcdata.AccumulateLoginStatus status;
        public const int COMMAND_TYPE = 4103;
        public override object Clone()
        {
            var obj = new AccumulateLoginStatusNotify();
            obj.status = (Rpcdata.AccumulateLoginStatus)this.status.Clone();
            return obj;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(status);
            return os;
        }

        /// <summary>
        /// Fills the existing status object through os.unmarshal instead of assigning a new one. A
        /// reference to status taken before decoding therefore sees the decoded values.
        /// </summary>
        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(status);
            return os;
        }
    }

    /// <summary>
    /// Request whose only payload is reserved1, which defaults to 0. It still occupies an int in
    /// the message, so removing the field would change the layout both sides expect.
    /// </summary>
    public class AcquireLoginInfo : Command
    {
        public AcquireLoginInfo() : base(2001)
        {
            reserved1 = 0;
        }

        public int reserved1;
        public const int COMMAND_TYPE = 2001;
        public override object Clone()
        {
            var obj = new AcquireLoginInfo();
            obj.reserved1 = reserved1;
            return obj;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(reserved1);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            reserved1 = os.unmarshal_int();
            return os;
        }
    }

    /// <summary>
    /// Wraps one nested charge record. Clone casts the nested Clone result back to its type rather
    /// than copying the reference.
    /// </summary>
    public class ActivityAccumulateChargeNotify : Command
    {
        public ActivityAccumulateChargeNotify() : base(2825)
        {
            info = new Rpcdata.ActivityAccumulateCharge();
        }

        public Rpcdata.ActivityAccumulateCharge info;
        public const int COMMAND_TYPE = 2825;
        public override object Clone()
        {
            var obj = new ActivityAccumulateChargeNotify();
            obj.info = (Rpcdata.ActivityAccumulateCharge)this.info.Clone();
            return obj;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(info);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(info);
            return os;
        }
    }

    /// <summary>
    /// Same single-record shape as 2825; only the nested type and the type number that selects this
    /// class differ.
    /// </summary>
    public class ActivityAccumulateComsumeNotify : Command
    {
        public ActivityAccumulateComsumeNotify() : base(2826)
        {
            info = new Rpcdata.ActivityAccumulateComsume();
        }

        public Rpcdata.ActivityAccumulateComsume info;
        public const int COMMAND_TYPE = 2826;
        public override object Clone()
        {
            var obj = new ActivityAccumulateComsumeNotify();
            obj.info = (Rpcdata.ActivityAccumulateComsume)this.info.Clone();
            return obj;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(info);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(info);
            return os;
        }
    }

    /// <summary>
    /// Notify carrying a long player followed by an int attack_value. They are written with the
    /// matching overloads and read back with unmarshal_long and unmarshal_int in the same order.
    /// </summary>
    public class ActivityBossDancePlayerAttackValueNotify : Command
    {
        public ActivityBossDancePlayerAttackValueNotify() : base(2824)
        {
            player = 0L;
            attack_value = 0;
        }

        public long player;
        public int attack_value;
        public const int COMMAND_TYPE = 2824;
        public override object Clone()
        {
            var obj = new ActivityBossDancePlayerAttackValueNotify();
            obj.player = player;
            obj.attack_value = attack_value;
            return obj;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(player);
            os.marshal(attack_value);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            player = os.unmarshal_long();
            attack_value = os.unmarshal_int();
            return os;
        }
    }

    /// <summary>
    /// Single nested detail record with type number 2800, the lowest of the activity messages here.
    /// It is decoded in place like the other detail notifies.
    /// </summary>
    public class ActivityContinuousLoginDetailNotify : Command
    {
        public ActivityContinuousLoginDetailNotify() : base(2800)
        {
            detail = new Rpcdata.ActivityContinuousLogin();
        }

        public Rpcdata.ActivityContinuousLogin detail;
        public const int COMMAND_TYPE = 2800;
        public override object Clone()
        {
            var obj = new ActivityContinuousLoginDetailNotify();
            obj.detail = (Rpcdata.ActivityContinuousLogin)this.detail.Clone();
            return obj;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(detail);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(detail);
            return os;
        }
    }

    /// <summary>
    /// Unlike the accumulate-login and multi-day requests, day here is an int, so values above 255
    /// are carried without truncation.
    /// </summary>
    public class ActivityContinuousLoginObtainReward : Command
    {
        public ActivityContinuousLoginObtainReward() : base(2801)
        {
            day = 0;
        }

        public int day;
        public const int COMMAND_TYPE = 2801;
        public override object Clone()
        {
            var obj = new ActivityContinuousLoginObtainReward();
            obj.day = day;
            return obj;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(day);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            day = os.unmarshal_int();
            return os;
        }
    }

    /// <summary>
    /// Reply 2802 puts retcode ahead of the echoed int day, and both are read as ints in that
    /// order.
    /// </summary>
    public class ActivityContinuousLoginObtainReward_Re : Command
    {
        public ActivityContinuousLoginObtainReward_Re() : base(2802)
        {
            retcode = 0;
            day = 0;
        }

        public int retcode;
        public int day;
        public const int COMMAND_TYPE = 2802;
        public override object Clone()
        {
            var obj = new ActivityContinuousLoginObtainReward_Re();
            obj.retcode = retcode;
            obj.day = day;
            return obj;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(retcode);
            os.marshal(day);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            retcode = os.unmarshal_int();
            day = os.unmarshal_int();
            return os;
        }
    }

    /// <summary>
    /// Maintenance-compensation detail notify with one nested record, decoded in place into the
    /// instance made by the constructor.
    /// </summary>
    public class ActivityMaintainCompensationDetailNotify : Command
    {
        public ActivityMaintainCompensationDetailNotify() : base(2804)
        {
            detail = new Rpcdata.ActivityMaintainCompensation();
        }

        public Rpcdata.ActivityMaintainCompensation detail;
        public const int COMMAND_TYPE = 2804;
        public override object Clone()
        {
            var obj = new ActivityMaintainCompensationDetailNotify();
            obj.detail = (Rpcdata.ActivityMaintainCompensation)this.detail.Clone();
            return obj;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(detail);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(detail);
            return os;
        }
    }

    /// <summary>
    /// Request with no fields. marshal and unmarshal return the stream unchanged, so only type
    /// number 2805 identifies the message, and Clone just makes a new empty instance.
    /// </summary>
    public class ActivityMaintainCompensationObtainReward : Command
    {
        public ActivityMaintainCompensationObtainReward() : base(2805)
        {
        }

        public const int COMMAND_TYPE = 2805;
        public override object Clone()
        {
            var obj = new ActivityMaintainCompensationObtainReward();
            return obj;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            return os;
        }
    }

    /// <summary>
    /// Reply whose whole payload is the single int retcode that unmarshal reads.
    /// </summary>
    public class ActivityMaintainCompensationObtainReward_Re : Command
    {
        public ActivityMaintainCompensationObtainReward_Re() : base(2806)
        {
            retcode = 0;
        }

        public int retcode;
        public const int COMMAND_TYPE = 2806;
        public override object Clone()
        {
            var obj = new ActivityMaintainCompensationObtainReward_Re();
            obj.retcode = retcode;
            return obj;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(retcode);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            retcode = os.unmarshal_int();
            return os;
        }
    }

    /// <summary>
    /// Multi-day login detail notify. Its info record is created up front and cloned rather than
    /// shared by Clone.
    /// </summary>
    public class ActivityMultiDayLoginDetailNotify : Command
    {
        public ActivityMultiDayLoginDetailNotify() : base(2807)
        {
            info = new Rpcdata.ActivityMultiDayLogin();
        }

        public Rpcdata.ActivityMultiDayLogin info;
        public const int COMMAND_TYPE = 2807;
        public override object Clone()
        {
            var obj = new ActivityMultiDayLoginDetailNotify();
            obj.info = (Rpcdata.ActivityMultiDayLogin)this.info.Clone();
            return obj;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(info);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(info);
            return os;
        }
    }

    /// <summary>
    /// Request 2808 with a byte day, so like 4101 it can only carry values 0 to 255.
    /// </summary>
    public class ActivityMultiDayLoginObtainReward : Command
    {
        public ActivityMultiDayLoginObtainReward() : base(2808)
        {
            day = 0;
        }

        public byte day;
        public const int COMMAND_TYPE = 2808;
        public override object Clone()
        {
            var obj = new ActivityMultiDayLoginObtainReward();
            obj.day = day;
            return obj;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(day);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            day = os.unmarshal_byte();
            return os;
        }
    }

    /// <summary>
    /// Reply 2809: retcode as an int, then the echoed day read back as a byte.
    /// </summary>
    public class ActivityMultiDayLoginObtainReward_Re : Command
    {
        public ActivityMultiDayLoginObtainReward_Re() : base(2809)
        {
            retcode = 0;
            day = 0;
        }

        public int retcode;
        public byte day;
        public const int COMMAND_TYPE = 2809;
        public override object Clone()
        {
            var obj = new ActivityMultiDayLoginObtainReward_Re();
            obj.retcode = retcode;
            obj.day = day;
            return obj;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(retcode);
            os.marshal(day);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            retcode = os.unmarshal_int();
            day = os.unmarshal_byte();
            return os;
        }
    }

    /// <summary>
    /// Request naming an activity by int id and a reward slot by byte index, so index stays within
    /// 0 to 255. marshal writes id before index, and unmarshal reads them in that order.
    /// </summary>
    public class ActivityObtainReward : Command
    {
        public ActivityObtainReward() : base(2820)
        {
            id = 0;
            index = 0;
        }

        public int id;
        public byte index;
        public const int COMMAND_TYPE = 2820;
        public override object Clone()
        {
            var obj = new ActivityObtainReward();
            obj.id = id;
            obj.index = index;
            return obj;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(id);
            os.marshal(index);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            id = os.unmarshal_int();
            index = os.unmarshal_byte();
            return os;
        }
    }

    /// <summary>
    /// Reply 2821 puts retcode in front of the request's id and index, so a decoder reads an int,
    /// an int and then a byte.
    /// </summary>
    public class ActivityObtainReward_Re : Command
    {
        public ActivityObtainReward_Re() : base(2821)
        {
            retcode = 0;
            id = 0;
            index = 0;
        }

        public int retcode;
        public int id;
        public byte index;
        public const int COMMAND_TYPE = 2821;
        public override object Clone()
        {
            var obj = new ActivityObtainReward_Re();
            obj.retcode = retcode;
            obj.id = id;
            obj.index = index;
            return obj;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(retcode);
            os.marshal(id);
            os.marshal(index);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            retcode = os.unmarshal_int();
            id = os.unmarshal_int();
            index = os.unmarshal_byte();
            return os;
        }
    }

    /// <summary>
    /// Mixes three scalars with a nested record: id and activity_id as ints, day as a byte, then
    /// info. The nested record is written after the scalars and must also be read after them.
    /// </summary>
    public class ActivityOpenServerDetailNotify : Command
    {
        public ActivityOpenServerDetailNotify() : base(2816)
        {
            id = 0;
            activity_id = 0;
            day = 0;
            info = new Rpcdata.ActivityOpenServer();
        }

        public int id;
        public int activity_id;
        public byte day;
        public Rpcdata.ActivityOpenServer info;
        public const int COMMAND_TYPE = 2816;
        public override object Clone()
        {
            var obj = new ActivityOpenServerDetailNotify();
            obj.id = id;
            obj.activity_id = activity_id;
            obj.day = day;
            obj.info = (Rpcdata.ActivityOpenServer)this.info.Clone();
            return obj;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(id);
            os.marshal(activity_id);
            os.marshal(day);
            os.marshal(info);
            return os;
        }

        /// <summary>
        /// Reads the scalars straight into fields and fills info in place last, matching marshal
        /// step for step.
        /// </summary>
        public override OctetsStream unmarshal(OctetsStream os)
        {
            id = os.unmarshal_int();
            activity_id = os.unmarshal_int();
            day = os.unmarshal_byte();
            os.unmarshal(info);
            return os;
        }
    }

    /// <summary>
    /// Carries only an int id, the same type as the id field of the 2816 detail notify.
    /// </summary>
    public class ActivityOpenServerEnd : Command
    {
        public ActivityOpenServerEnd() : base(2817)
        {
            id = 0;
        }

        public int id;
        public const int COMMAND_TYPE = 2817;
        public override object Clone()
        {
            var obj = new ActivityOpenServerEnd();
            obj.id = id;
            return obj;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(id);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            id = os.unmarshal_int();
            return os;
        }
    }

    /// <summary>
    /// Request pairing an int itemid with a byte number, so a single message can ask for at most
    /// 255.
    /// </summary>
    public class AddBuffPoint : Command
    {
        public AddBuffPoint() : base(4251)
        {
            itemid = 0;
            number = 0;
        }

        public int itemid;
        public byte number;
        public const int COMMAND_TYPE = 4251;
        public override object Clone()
        {
            var obj = new AddBuffPoint();
            obj.itemid = itemid;
            obj.number = number;
            return obj;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(itemid);
            os.marshal(number);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            itemid = os.unmarshal_int();
            number = os.unmarshal_byte();
            return os;
        }
    }

    /// <summary>
    /// Reply 4252 repeats itemid and number after retcode, using the same int and byte widths as
    /// the request.
    /// </summary>
    public class AddBuffPoint_Re : Command
    {
        public AddBuffPoint_Re() : base(4252)
        {
            retcode = 0;
            itemid = 0;
            number = 0;
        }

        public int retcode;
        public int itemid;
        public byte number;
        public const int COMMAND_TYPE = 4252;
        public override object Clone()
        {
            var obj = new AddBuffPoint_Re();
            obj.retcode = retcode;
            obj.itemid = itemid;
            obj.number = number;
            return obj;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(retcode);
            os.marshal(itemid);
            os.marshal(number);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            retcode = os.unmarshal_int();
            itemid = os.unmarshal_int();
            number = os.unmarshal_byte();
            return os;
        }
    }

    /// <summary>
    /// Notify carrying only an int arenaid.
    /// </summary>
    public class ArenaCurrentNotify : Command
    {
        public ArenaCurrentNotify() : base(4260)
        {
            arenaid = 0;
        }

        public int arenaid;
        public const int COMMAND_TYPE = 4260;
        public override object Clone()
        {
            var obj = new ArenaCurrentNotify();
            obj.arenaid = arenaid;
            return obj;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(arenaid);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            arenaid = os.unmarshal_int();
            return os;
        }
    }

    /// <summary>
    /// Notify with a long roleid followed by an int arenaid, encoded and decoded in that order.
    /// </summary>
    public class ArenaFailNotify : Command
    {
        public ArenaFailNotify() : base(4255)
        {
            roleid = 0L;
            arenaid = 0;
        }

        public long roleid;
        public int arenaid;
        public const int COMMAND_TYPE = 4255;
        public override object Clone()
        {
            var obj = new ArenaFailNotify();
            obj.roleid = roleid;
            obj.arenaid = arenaid;
            return obj;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(roleid);
            os.marshal(arenaid);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            roleid = os.unmarshal_long();
            arenaid = os.unmarshal_int();
            return os;
        }
    }

    /// <summary>
    /// Carries a long roleid, the nested arena record, and then four ints: itemid, itemnum, money
    /// and exp. All six must be written and read in exactly this order.
    /// </summary>
    public class ArenaFinishNotify : Command
    {
        public ArenaFinishNotify() : base(4253)
        {
            roleid = 0L;
            arena = new Rpcdata.Arena();
            itemid = 0;
            itemnum = 0;
            money = 0;
            exp = 0;
        }

        public long roleid;
        public Rpcdata.Arena arena;
        public int itemid;
        public int itemnum;
        public int money;
        public int exp;
        public const int COMMAND_TYPE = 4253;
        /// <summary>
        /// Only arena goes through Clone; roleid and the four ints are value copies.
        /// </summary>
        public override object Clone()
        {
            var obj = new ArenaFinishNotify();
            obj.roleid = roleid;
            obj.arena = (Rpcdata.Arena)this.arena.Clone();
            obj.itemid = itemid;
            obj.itemnum = itemnum;
            obj.money = money;
            obj.exp = exp;
            return obj;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(roleid);
            os.marshal(arena);
            os.marshal(itemid);
            os.marshal(itemnum);
            os.marshal(money);
            os.marshal(exp);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            roleid = os.unmarshal_long();
            os.unmarshal(arena);
            itemid = os.unmarshal_int();
            itemnum = os.unmarshal_int();
            money = os.unmarshal_int();
            exp = os.unmarshal_int();
            return os;
        }
    }

    /// <summary>
    /// Notify wrapping one GArenaInfo record, which is filled in place by unmarshal and copied
    /// through its own Clone.
    /// </summary>
    public class ArenaInfoAllNotify : Command
    {
        public ArenaInfoAllNotify() : base(4259)
        {
            arena_info = new Rpcdata.GArenaInfo();
        }

        public Rpcdata.GArenaInfo arena_info;
        public const int COMMAND_TYPE = 4259;
        public override object Clone()
        {
            var obj = new ArenaInfoAllNotify();
            obj.arena_info = (Rpcdata.GArenaInfo)this.arena_info.Clone();
            return obj;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(arena_info);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(arena_info);
            return os;
        }
    }

    /// <summary>
    /// Notify carrying a single int not_draw_reward, which defaults to 0.
    /// </summary>
    public class ArenaNotDrawRewardNotify : Command
    {
        public ArenaNotDrawRewardNotify() : base(4256)
        {
            not_draw_reward = 0;
        }

        public int not_draw_reward;
        public const int COMMAND_TYPE = 4256;
        public override object Clone()
        {
            var obj = new ArenaNotDrawRewardNotify();
            obj.not_draw_reward = not_draw_reward;
            return obj;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(not_draw_reward);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            not_draw_reward = os.unmarshal_int();
            return os;
        }
    }

    /// <summary>
    /// Request with no payload; as with 2805, the type number 4257 alone identifies it.
    /// </summary>
    public class ArenaObtainNotDrawReward : Command
    {
        public ArenaObtainNotDrawReward() : base(4257)
        {
        }

        public const int COMMAND_TYPE = 4257;
        public override object Clone()
        {
            var obj = new ArenaObtainNotDrawReward();
            return obj;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            return os;
        }
    }

    /// <summary>
    /// Reply 4258 adds reward_item after retcode. That value has no counterpart in the empty
    /// request it answers.
    /// </summary>
    public class ArenaObtainNotDrawReward_Re : Command
    {
        public ArenaObtainNotDrawReward_Re() : base(4258)
        {
            retcode = 0;
            reward_item = 0;
        }

        public int retcode;
        public int reward_item;
        public const int COMMAND_TYPE = 4258;
        public override object Clone()
        {
            var obj = new ArenaObtainNotDrawReward_Re();
            obj.retcode = retcode;
            obj.reward_item = reward_item;
            return obj;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(retcode);
            os.marshal(reward_item);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            retcode = os.unmarshal_int();
            reward_item = os.unmarshal_int();
            return os;
        }
    }

    /// <summary>
    /// Result notify with a signed byte grade, range -128 to 127, and three vectors of int, double
    /// and byte elements. The constructor creates each vector empty so unmarshal can fill it in
    /// place.
    /// </summary>
    public class ArenaResultNotify : Command
    {
        public ArenaResultNotify() : base(4254)
        {
            roleid = 0L;
            arenaid = 0;
            grade = 0;
            conditions = new IntVector();
            scores = new DoubleVector();
            results = new ByteVector();
        }

        public long roleid;
        public int arenaid;
        public sbyte grade;
        public IntVector conditions;
        public DoubleVector scores;
        public ByteVector results;
        public const int COMMAND_TYPE = 4254;
        /// <summary>
        /// Clones each vector through its own Clone and casts it back. roleid, arenaid and grade
        /// are copied by value.
        /// </summary>
        public override object Clone()
        {
            var obj = new ArenaResultNotify();
            obj.roleid = roleid;
            obj.arenaid = arenaid;
            obj.grade = grade;
            obj.conditions = (IntVector)this.conditions.Clone();
            obj.scores = (DoubleVector)this.scores.Clone();
            obj.results = (ByteVector)this.results.Clone();
            return obj;
        }

        /// <summary>
        /// The order is long, int, sbyte, then the int, double and byte vectors, and unmarshal
        /// repeats it exactly. grade is read with unmarshal_sbyte, so negative grades keep their
        /// sign.
        /// </summary>
        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(roleid);
            os.marshal(arenaid);
            os.marshal(grade);
            os.marshal(conditions);
            os.marshal(scores);
            os.marshal(results);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            roleid = os.unmarshal_long();
            arenaid = os.unmarshal_int();
            grade = os.unmarshal_sbyte();
            os.unmarshal(conditions);
            os.unmarshal(scores);
            os.unmarshal(results);
            return os;
        }
    }
}
