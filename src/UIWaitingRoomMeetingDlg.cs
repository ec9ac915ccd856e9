/*
 * A single button that sends a dating-room invite through FriendMatchManager. In match mode with
 * exactly two room members it shows a configured hint instead.
 */
using UnityEngine;
using Metadata;
using ActivityControllers;
using Gameplay;
using ListItems;

public class UIWaitingRoomMeetingDlg : MBDlgBase
{
    public const string DialogName = "dialog_meet";
    
    private UIImageButton _buttonMeet;

    protected override void OnPostInit()
    {
        this._buttonMeet = this.GetDlgItem<UIImageButton>("Button_meet");
        UIEventListener.Get(this._buttonMeet.gameObject).onClick += onButtonMeet;
    }

    void onButtonMeet(GameObject go)
    {
        //如果是匹配模式，直接忽略
        if (RoomState.GetInstance().GetPlayPhase() == RoomMode.Match && ExtendedEnumerable.Count<RankPlayer>(NoteRegistry.GetInstance().GetMembers()) == 2)
        {
            SysMessageController.Popup(Config.Item<FriendCenterConfig>().inviteMeetHint);
             return;
        }

        FriendMatchManager.GetInstance().SendDatingRoomInvite();
    }

    public void UpdataMeetingDlg()
    {
    }
}
