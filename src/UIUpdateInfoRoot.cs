/*
 * Shows either a server announcement or given text in a modal dialog, with the title shown on
 * request. InfoUpdateController is bound in OnPostInit and handed null on destroy. Show() picks
 * the announcement for the current server, falling back to one with no server list. Show(text,
 * isShowTitle) displays the supplied text, and links in the content open through
 * Application.OpenURL.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// 活动公告Root
/// </summary>
public class UIUpdateInfoRoot : MBRootBase
{
    public const string DialogName = "dialog_updateInfo";
    private ListItems.InfoUpdateController _controller;
    private MBDlgBase _dlgUpdateInfo;
    
    private UIRichText Label_content;
    private UILabel Label_title;
    private UISprite Sprite_titleBg;
    private Metadata.CommonString config = Metadata.Config.Item<Metadata.CommonString>();
    
    private void OnDestroy()
    {
        // Hands null to BindInfoRoot when this root is destroyed, pairing with the bind in
        // OnPostInit.
        if (_controller != null)
        {
            _controller.BindInfoRoot(null);
        }
    }

    #region MBRootBase implementation
    protected override void OnPreInit()
    {
        _controller = UIControllerManager.GetUIController<ListItems.InfoUpdateController>("UIUpdateInfoController");
        _dlgUpdateInfo = CreateDialog<MBDlgBase>(DialogName).GetComponent<MBDlgBase>();
    }

    protected override void OnPostInit()
    {
        Label_content = _dlgUpdateInfo.GetDlgItem<UIRichText>("Label_content");
        Label_content.LinkCilck += Label_content_LinkCilck;
        UIEventListener.Get(_dlgUpdateInfo.GetDlgItem("Button_close")).onClick = (GameObject g) =>
            {
                _dlgUpdateInfo.Show(false);
            };
        Label_title = _dlgUpdateInfo.GetDlgItem<UILabel>("Label_titleAnnoucement");
        Sprite_titleBg = _dlgUpdateInfo.GetDlgItem<UISprite>("Sprite (common_button_a26_pressed)");
        _controller.BindInfoRoot(this);
    }

    private void Label_content_LinkCilck(GameObject go, string url)
    {
        Application.OpenURL(url);
    }
    #endregion

    public bool Show()
    {
        if (_dlgUpdateInfo != null && config.announcements != null)
        {
            // The first announcement whose serverids contains the current server wins. Otherwise
            // the first one with null or empty serverids is used. Example: with [A{1,2}, B{}],
            // server 2 gets A and server 3 gets B. An announcement listing only other servers is
            // never shown.
            var announcement =
                config.announcements.FirstOrDefault(
                    item => item.serverids != null && Array.IndexOf(item.serverids, Game.Instance.CurServerId) != -1) ??
                config.announcements.FirstOrDefault(item => item.serverids == null || item.serverids.Length == 0);
            if (announcement != null)
            {
                ShowUpdateTitle(true);
                Label_content.text = announcement.content;
                _dlgUpdateInfo.DoModal();
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns false without opening when the dialog is missing or the text is null or empty. The
    /// caller decides whether the title is visible.
    /// </summary>
    public bool Show(string text, bool isShowTitle)
    {
        if (_dlgUpdateInfo != null && !ExtendedString.IsNullOrEmpty(text))
        {
            ShowUpdateTitle(isShowTitle);
            Label_content.text = text;
            _dlgUpdateInfo.DoModal();
            return true;
        }
        return false;
    }

    private void ShowUpdateTitle(bool isShow)
    {
        NGUITools.SetActive(Label_title.gameObject, isShow);
        NGUITools.SetActive(Sprite_titleBg.gameObject, isShow);
    }

    public bool Visible
    {
        // Stays false until OnPreInit has created the dialog.
        get { return _dlgUpdateInfo != null && _dlgUpdateInfo.IsShow(); }
    }
}
