/*
 * A trial card whose Use checks that no trial is already running and that the level limit is met,
 * shows the trial length, and sends ItemUse only after the player confirms. A separate behaviour
 * waits until server time reaches a stored end time, then clears the player's pending trial ids
 * and shows the expiry message.
 */
using Metadata;
using LANRAREL;
using Gameplay;
using ListItems;
using ActivityControllers;
using App.Layout;

/// <summary>
/// 试卡物品
/// </summary>
class TrialCardIvtrItem : IvtrItem
{

    public TrialCardIvtrItem(TrialCardTemplate tmp, int createDate, int expireDate, LANRAREL.Common.Octets data)
        : base(tmp, createDate, expireDate, data)
    {
        LevelLimit = tmp.level_limit;
        TrialTypes = tmp.trial_types;
        TrialTime = tmp.trial_time;
        Type = ItemType.IT_TRIALCARD;
    }

    // 使用指令　（发送服务器）
    public override void Use()
    {
        Metadata.ItemBagConfig config = Metadata.Config.Item<Metadata.ItemBagConfig>();

        // 检查现在是不是在试卡中
        if (LocalPlayer.GetInstance().PendingIds().Count != 0)
        {
            // A non-empty pending-id list on the local player means a trial is already running, so
            // a second card is refused.
            SysMessageController.Popup(config.in_trial_mode, PopupMessage.MessageBoxStyle.Confirm, true);
            return;
        }

        // 等级限制不满足，不能使用
        if (0 != LevelLimit && LocalPlayer.GetInstance().DisplayLevel() < LevelLimit)
        {
            SysMessageController.Popup(config.level_low, PopupMessage.MessageBoxStyle.Confirm, true);
            return;
        }

        int d = 0, h = 0, m = 0, s = 0;

        TimeFormatter.SplitDuration(TrialTime, ref d, ref h, ref m, ref s);

        string hint_str = string.Empty;

        // Zero parts are left out, so a split of 0 days, 1 hour, 30 minutes and 0 seconds gives
        // "1" plus the hour word and "30" plus the minute word. An all-zero split gives an empty
        // string.
        if (d != 0) hint_str += d.ToString() + config.day;
        if (h != 0) hint_str += h.ToString() + config.hour;
        if (m != 0) hint_str += m.ToString() + config.minute;
        if (s != 0) hint_str += s.ToString() + config.second;

        string hintString = string.Format(config.will_use_trial_card, Name, hint_str);
        
        PopupMessage detail = SysMessageController.Popup(hintString, PopupMessage.MessageBoxStyle.Confirm, true);
        // The use request is sent from the OK callback, so cancelling the popup leaves the card
        // unused.
        detail.OnOk = delegate(MessageContext userdata)
        {
            ItemUse itemUse = new ItemUse();
            itemUse.pos = PosInInventory;
            ProtocolSender.SendCommand(itemUse);
        };
    }

   
    // 失效时移除
    public override void Expire()
    {
    }

    /// <summary>
    /// 使用该卡牌的等级限制
    /// </summary>
    public int LevelLimit { get; private set; }

    public int TrialTime { get; private set; }

    /// <summary>
    /// 可适用的职业
    /// </summary>
    public int[] TrialTypes { get; private set; }
}

internal class MBTrialCardStatus : UnityEngine.MonoBehaviour
{
    private void Awake()
    {
       
    }

    private void Update()
    {
        // Runs every frame until server time reaches TrialTime. A TrialTime left at 0 ends the
        // trial on the first frame.
        if (Game.Instance.CurrentTimeServer < TrialTime)
        {
            return;
        }
        Metadata.ItemBagConfig config = Metadata.Config.Item<Metadata.ItemBagConfig>();
        LocalPlayer.GetInstance().PendingIds().Clear();
        ChatMessenger.ShowSystemMessage(config.trial_card_out_of_date);
        
        // Destroying its own GameObject stops further checks, so the pending ids are cleared and
        // the message shown only once.
        Destroy(gameObject);
    }

    public int TrialTime { get; set; }
}
