/*
 * Displays the person matched to the user, as returned by FriendMatchManager.GetCurrentMatch:
 * match point, name, age, city, a gender sprite and a head texture. The follow button follows the
 * matched role. The return button asks for confirmation and then sends a SelfLeave request.
 * Showing the dialog disables DialogManager input and starts the countdown component, and hiding
 * it restores input and stops the countdown. UpdateUI sets a placeholder head by gender and
 * requests the face photo, which UpdatePhoto swaps in once it arrives for the same role.
 */
using UnityEngine;
using LANRAREL;
using ActivityControllers;
using ListItems;
using DanceGame;
using Metadata;

public class UIMeetMatchDlg : MBDlgBase
{
    UIImageButton _buttonAttention = null;
    UIImageButton _buttonCancelMeet = null;

    UILabel _labelName = null;
    UILabel _labelAge = null;
    UILabel _labelCity = null;
    UISprite _spriteGender = null;
    UITexture _textureHead = null;

    UILabel _labelTime = null;
    UILabel _labelMoodMatchValue = null;

    protected override void OnPostInit()
    {
        InitUIComponent();
        RegisterEvent();
    }

    private void InitUIComponent()
    {
        _buttonAttention = this.GetDlgItem<UIImageButton>("content/Button_follow");
        _buttonCancelMeet = this.GetDlgItem<UIImageButton>("Button_return");

        _labelTime = this.GetDlgItem<UILabel>("content/ctrlgroup_countDown/Label_countDown");
        _labelMoodMatchValue = this.GetDlgItem<UILabel>("Label1");

        _labelName = this.GetDlgItem<UILabel>("content/Label_name");
        _labelAge = this.GetDlgItem<UILabel>("content/Label_age");
        _labelCity = this.GetDlgItem<UILabel>("content/Label_city");
        _spriteGender = this.GetDlgItem<UISprite>("content/Sprite");
        _textureHead = this.GetDlgItem<UITexture>("content/Texture");
    }

    private void RegisterEvent()
    {
        GetEventHandler("content/Button_follow").onClick += onButtonAttention;
        GetEventHandler("Button_return").onClick += onButtonCancelMeet;
    }

    private void onButtonAttention(GameObject go)
    {
        // If there is no current match, the click does nothing.
        FriendMatchManager.CurrentMatch eventdata = FriendMatchManager.GetInstance().GetCurrentMatch();

        if (eventdata != null)
        {
            FriendActionHelper.FollowRole(eventdata.roleId);
        }
    }

    private void onButtonCancelMeet(GameObject go)
    {
        // If the config is missing, no popup appears. The leave request goes out only from the OK
        // callback, and cancelling does nothing.
        FriendCenterConfig config = Config.Item<FriendCenterConfig>();
        if (config == null)
            return;

        PopupMessage message = SysMessageController.Popup(config.abandonMatchResultHint, PopupMessage.MessageBoxStyle.Confirm);
        message.OnOk += (MessageContext userdata) =>
        {
            FriendMatchManager.GetInstance().SendDatingLeave(FriendMatchManager.LeaveReason.SelfLeave);
        };
        message.OnCancel += (MessageContext userdata) => { };
    }

    protected override void OnShowDialog()
    {
        // Input is turned off for as long as the dialog is shown, and OnHideDialog turns it back
        // on.
        DialogManager.Instance().SetInputMode(DialogManager.InputMode.Disabled);
        UnityEngine.GameObject timer = transform.Find("content_meet/content/ctrlgroup_countDown").gameObject;
        // The timer component is added on the first show. Later shows retrigger the existing one,
        // so the countdown group never holds a second timer.
        if (null != timer.GetComponent<MBMeetMatchTimer>())
        {
            timer.GetComponent<MBMeetMatchTimer>().Trigger();
        }
        else
        {
            timer.AddComponent<MBMeetMatchTimer>();
        }
    }

    protected override void OnHideDialog()
    {
        DialogManager.Instance().SetInputMode(DialogManager.InputMode.Enabled);

        UnityEngine.GameObject timer = transform.Find("content_meet/content/ctrlgroup_countDown").gameObject;
        if (null != timer.GetComponent<MBMeetMatchTimer>())
        {
            timer.GetComponent<MBMeetMatchTimer>().Stop();
        }
    }

    public void UpdateUI()
    {

        // Default photos load if either one is missing, so both placeholders exist before one is
        // assigned below.
        if (PhotoCache.Instance.boyPhotoTexture == null || PhotoCache.Instance.girlTexture == null)
        {
            PhotoCache.Instance.LoadDefaultPhotos();
        }

        FriendMatchManager.CurrentMatch eventdata = FriendMatchManager.GetInstance().GetCurrentMatch();

        if (eventdata != null)
        {
            _labelMoodMatchValue.text = eventdata.matchPoint.ToString();
            _labelName.text = eventdata.name;
            _labelAge.text = eventdata.age;
            _labelCity.text = eventdata.city;

            // A gender of 0 takes the boy texture and its sprite. Any other value takes the girl
            // texture and the other sprite.
            if (eventdata.gender == 0)
            {
                _textureHead.mainTexture = PhotoCache.Instance.boyPhotoTexture;
                _spriteGender.spriteName = "common_sprite_a141";
            }
            else
            {
                _textureHead.mainTexture = PhotoCache.Instance.girlTexture;
                _spriteGender.spriteName = "common_sprite_a140";
            }
            
            _textureHead.color = Color.white;
            // The placeholder stays in place until UpdatePhoto receives a small photo for this
            // server and role.
            PhotoCache.Instance.QueryFacePhoto(eventdata.serverId, eventdata.roleId, true, false);

        }
    }

    public void UpdatePhoto(int serverID, long roleID, Texture2D texture, bool issmall)
    {
        FriendMatchManager.CurrentMatch eventdata = FriendMatchManager.GetInstance().GetCurrentMatch();

        if (eventdata != null)
        {
            // Photos for other roles, and non-small photos, are ignored. A null texture falls back
            // to the gender placeholder, and MarkAsChanged makes the widget redraw with the new
            // texture.
            if (eventdata.serverId == serverID && eventdata.roleId == roleID)
            {
                if (_textureHead != null && issmall)
                {
                    _textureHead.alpha = 1;
                    _textureHead.mainTexture = texture == null ? ((eventdata.gender == 0) ? PhotoCache.Instance.boyPhotoTexture : PhotoCache.Instance.girlTexture) : texture;
                    _textureHead.MarkAsChanged();
                }
            }
        }
    }
}
