/*
 * A rename card that opens the personal info UI when used, and then opens the rename page from the
 * callback that runs once that UI is available.
 */
using Metadata;
using LANRAREL;
using DanceGame;
using ActivityControllers;

public class ModifyNameCardIvtrItem :  IvtrItem
{
    public ModifyNameCardIvtrItem(Metadata.IvtrItemTemplate template, int createDate, int expireDate, LANRAREL.Common.Octets data)
        : base(template, createDate, expireDate, data)
    {
     
    }
    public override void Use()
    {
        DialogManager.Instance().GetUI(typeof(UIPersonalInfoRoot), delegate(UnityEngine.Component obj)
        {
             CoupleManager.GetInstance().OpenRenamePage();
            return;
        });
    }

}
