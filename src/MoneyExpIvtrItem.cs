/*
 * An item used through a plain ItemUse request sent with its inventory position. It asks to be
 * used automatically when its template allows auto use, its gender rule matches the player and the
 * player's displayed level is at least the template's required level. Activation is not expected
 * and only logs a warning, and expiry does nothing.
 */
using Metadata;
using LANRAREL;
using Gameplay;
using App.Layout;

class MoneyExpIvtrItem : IvtrItem
{
    MoneyExpTemplate _template;

    public MoneyExpIvtrItem(MoneyExpTemplate template, int createDate, int expireDate, LANRAREL.Common.Octets data)
        : base(template, createDate, expireDate, data)
    {
        Type = template.element_type;
        _template = template;
    }

    public override void Use()
    {
        ProtocolSender.SendCommand(new ItemUse() { pos = PosInInventory });        
    }

    public override bool CheckAutoUse()
    {
        if (_template.auto_use == true)
        {
            if (_template.gender == Gender.Both || _template.gender == LocalPlayer.GetInstance().CurrentGender())
            {
                if (_template.player_level <= LocalPlayer.GetInstance().DisplayLevel())
                {
                    return true;
                }       
            }      
        }
        return false;
    }

    public override void Activate()
    {
        DebugLog.Warning("code should never reach here", new object[0]);
    }
    // 失效时移除
    public override void Expire()
    {
    }


}
