/*
 * Drives the login screen for a LoginController. OnPostInit finds the widgets and wires the
 * buttons. It then fetches the controller from UIControllerManager and registers this dialog with
 * it, so the controller can call back to toggle buttons, set the logo and user name, and refresh
 * the server label. Start login is refused with a popup until a configured opening time has
 * passed. The offline, account and server buttons pass straight to the controller.
 */
using System;
using ActivityControllers;
using App.Layout;
using ListItems;
using UnityEngine;

/// <summary>
/// Login menu: start, offline, account and server buttons, with start blocked before the configured
/// opening time.
/// </summary>
public class MBDialogLoginMenu : MBDlgBase
{
    /// <summary>
    /// Set near the end of OnPostInit; every click handler and RefreshServer dereference it, so
    /// none of them may run before OnPostInit finishes.
    /// </summary>
    private LoginController _controller;

    private UISprite sprite_logo;

    private UILabel _labelServer;
    private UILabel _labelUserName;
    
    private UIImageButton Button_gameStart;
    private UIImageButton Button_offLineMode;

    protected override void OnPostInit()
    {
        Button_gameStart = GetDlgItem<UIImageButton>("Button_gameStart");
        Button_offLineMode = GetDlgItem<UIImageButton>("Button_offLineMode");
        sprite_logo = GetDlgItem<UISprite>("Sprite_platformLogo");
        // Both labels are children found by name under their buttons; if a child is missing, Find
        // returns null and GetComponent throws.
        _labelServer = GetDlgItem("Button_server").transform.Find("Label_content").GetComponent<UILabel>();
        _labelUserName = GetDlgItem("Button_account").transform.Find("Label").GetComponent<UILabel>();

        UIEventListener.Get(Button_gameStart.gameObject).onClick += OnStart;
        UIEventListener.Get(Button_offLineMode.gameObject).onClick += OnOffline;
        
        // Assigned with = rather than +=, so these replace any earlier click handler on the
        // account and server buttons.
        GetEventHandler("Button_account").onClick = delegate(GameObject go)
        {
            _controller.TogglePlatformLogin();
        };

        GetEventHandler("Button_server").onClick = delegate(GameObject go)
        {
            _controller.SetServerSelectVisible(true);
        };

        _controller = UIControllerManager.GetUIController<LoginController>("UILoginController");
        _controller.SetLoginMenu(this); 
        
        // Needs the controller set just above, since RefreshServer reads the selection from it.
        RefreshServer();
    }

    private void OnStart(GameObject go)
    {
        // While the opening time is still ahead, the configured not-open text pops up and the
        // login state stays unchanged.
        if (_ServerTimeJudgement())
        {
            SysMessageController.Popup(Metadata.Config.Item<Metadata.OpenDate>().ServerNotOpenedYet);
        }
        else
        {
            _controller.SetLoginState(LoginController.LoginState.Login);
        }
    }


    /// <summary>
    /// True means the server is not open yet; app-review builds always pass.
    /// </summary>
    bool _ServerTimeJudgement() 
    {
        if (PatchConfig.UseAppReview) return false;
        var config = Metadata.Config.Item<Metadata.OpenDate>();
        // Compared with local device time, so the result depends on the device clock and time
        // zone.
        DateTime ServerOpenDateTime = new DateTime(config.year, config.month, config.date, config.hour, config.minute, config.second, 0);
        // For example, an opening time one minute ahead of DateTime.Now returns true; once the
        // clock passes it, the result is false.
        if (DateTime.Now < ServerOpenDateTime)
            return true;
        return false;
    }

    private void OnOffline(GameObject go)
    {
        _controller.SetOfflineCallback();
    }

    /// <summary>
    /// All four buttons switch together; the start button toggles its "Background" child sprite
    /// rather than calling SetBackgroundActive.
    /// </summary>
    public void EnableInterface(bool v)
    {
        UIHelper.SetBackgroundActive(Button_offLineMode.gameObject, v);
        UIHelper.SetSpriteChildEnabled(Button_gameStart.gameObject, v, "Background"); 
        UIHelper.SetBackgroundActive(GetDlgItem("Button_account"), v);
        UIHelper.SetBackgroundActive(GetDlgItem("Button_server"), v);
    }

    public void SetLoginEnable(bool value)
    {
        Button_gameStart.isEnabled = value;
    }

    public void SetPlatformLogo(string spriteName)
    {
        if (sprite_logo != null)
        {
            // A null or empty name hides the logo through alpha only and keeps the old sprite
            // name.
            if (string.IsNullOrEmpty(spriteName))
            {
                sprite_logo.alpha = 0;
            }
            else
            {
                sprite_logo.alpha = 1;
                sprite_logo.spriteName = spriteName;
            }
        }
    }

    public void SetUserName(string username, Color color)
    {        
		_labelUserName.color = color;
        _labelUserName.text = username;
    }	

    #region implement IUIDlg
    protected override void OnShowDialog()
    {
    }
    #endregion

    public void RefreshServer()
    {
        // A negative selection means none chosen and shows "----".
        if (_controller.GetSelectedServer() < 0)
        {
            _labelServer.text = "----";
        }
        else
        {
            // The selected server indexes the zone address list directly, while the sub-server
            // index is resolved through GetServerName.
            Metadata.ServerAddress address = ServerList2.GetServerAddresses()[_controller.GetSelectedServer()];
            // Label is zone name plus sub-server name.
            _labelServer.text = address.serverName + " " + ServerList2.GetServerName(_controller.GetSelectedSubServer());
        }
    }
}
