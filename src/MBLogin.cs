/*
 * Drives the login dialog. It prefills the user name and password inputs from PlayerPrefs, sends
 * button clicks to the LoginController, and shows the selected zone and sub-server names. MBLogin
 * registers itself with the controller and sets its static Instance during init, and clears
 * Instance on destroy. MBRootLogin is added to a root object. It creates the login, mode-select
 * and server-select dialogs in OnPreInit and exposes itself through its own static Instance.
 */
using UnityEngine;
using System;
using System.Text;
using ActivityControllers;
using ListItems;


public class MBLogin : MBDlgBase
{
    UIInput _userName = null;
    UIInput _password = null;
    GameObject _buttonLogin = null;
    GameObject _buttonQuickGame = null;
    GameObject _panelSelectChannel = null;
    GameObject _buttonBack = null;

    private LoginController _controller = null;

	protected override void OnPostInit()
	{
        _userName = GetDlgItem<UIInput>("Input_ID");
        _password = GetDlgItem<UIInput>("Input_passWord");
        _userName.type = UIInput.ccc.a;
        _password.type = UIInput.ccc.a;
        _buttonLogin = GetDlgItem("Button_logIn");
        _buttonBack = GetDlgItem("Button_back");

		// Only reads the stored "User Name" and "Password" values.
		_userName.text = PlayerPrefs.GetString("User Name",string.Empty);
        _userName.maxChars = 50;
		_password.text = PlayerPrefs.GetString("Password",string.Empty);
		
		Instance = this;
		_controller = UIControllerProvider.GetLogin();
		_controller.SetLoginDialog(this);
		// Must come after the controller is fetched, because RefreshServer asks it for the current
		// selection.
		RefreshServer();
		_RegisterEvent();
		
	}

    void Update()
    {
        if (null != _password)
        {
            if (ExtendedString.IsNullOrEmpty(_password.text ))
            {
                return;
            }
        }
    }

    void OnDestroy()
    {
        Instance = null;
    }

    public void SetInputFieldReadOnly(bool bReadOnly)
    {
        _userName.enabled = !bReadOnly;
        _password.enabled = !bReadOnly;
    }

    void _RegisterEvent()
	{
        UIEventListener.Get(_buttonLogin).onClick += _OnClick_Login;
        UIEventListener.Get(_buttonBack).onClick += _OnClick_Back;
        // Tapping the user name field asks the controller to toggle platform login. Assigning with
        // = replaces any earlier handler, unlike the += used for the buttons.
        GetEventHandler("Input_ID").onClick = delegate(GameObject go)
        {
            _controller.TogglePlatformLogin();
        };
        GetEventHandler("Button_serverSelect").onClick += _OnClick_SelServer;
        //这里注册按钮的事件。
	}

    /// <summary>
    /// Shows the Template error if there is one, and checks the Config error only when Template has
    /// none, so at most one popup appears.
    /// </summary>
    bool _IsMetadataHasException()
    {
		System.Exception exception = Metadata.Template.ErrorInfo;
        if (exception == null)
        {
            exception = Metadata.Config.ErrorInfo;
        }
        if (exception != null)
        {
            SysMessageController.Popup(exception.Message, PopupMessage.MessageBoxStyle.Default);
            return true;
        }

        return false;
    }

    public void SetInterfaceEnable(bool enable)
    {
        UIHelper.SetSpriteChildEnabled(_buttonLogin, enable, "SlicedSprite (common_button_a02_normal)");
        UIHelper.SetSpriteChildEnabled(_buttonBack, enable, "SlicedSprite (common_button_a02_normal)");
    }
	
    public string GetUserName()
    {
        if (null != _userName)
        {
            return _userName.text ;
        }

        return string.Empty;
    }

    public string GetPassword()
    {
        if (null != _password)
        {
            return _password.text;
        }

        return string.Empty;
    }
    /// <summary>
    /// Both remember flags are fixed at false.
    /// </summary>
    public bool GetRememberUser()
    {
        return false;
    }

    public bool GetRememberPassword()
    {
        return false;
    }

	
	
    /// <summary>
    /// A negative selected index clears only the server label and leaves the zone label as it was.
    /// Otherwise it indexes ServerList2's list, and the server label comes from GetServerName,
    /// which is empty for an id not in the list.
    /// </summary>
    public void RefreshServer()
    {
        if (_controller.GetSelectedServer() < 0)
        {
            GetDlgItem("Button_serverSelect").transform.Find("Label_server").GetComponent<UILabel>().text = string.Empty;
        }
        else
        {
            Metadata.ServerAddress address = ServerList2.GetServerAddresses()[_controller.GetSelectedServer()];

            GetDlgItem("Button_serverSelect").transform.Find("Label_server").GetComponent<UILabel>().text = ServerList2.GetServerName(_controller.GetSelectedSubServer());
            GetDlgItem("Button_serverSelect").transform.Find("Label_zone").GetComponent<UILabel>().text = address.serverName;
        }
	
    }

    //选服务器按钮响应
    void _OnClick_SelServer(GameObject go)
    {
        _controller.SetServerSelectVisible(true);
    }

    //返回按钮响应
    void _OnClick_Back(GameObject go)
    {
        _controller.SetLoginState(LoginController.LoginState.Platform);
    }

    //登陆按钮响应
    void _OnClick_Login(GameObject go)
    {
        // Login goes ahead only when no metadata error was reported.
        if (_IsMetadataHasException())
            return;
        _controller.PerformLogin();
    }

	
    public void ShowLogin()
    {
    }

    public void ShowRegister()
    {
    }

    public string UserName
    {
        get
        {
            if (null != _userName)
            {
                return this._userName.text;
            }

            return string.Empty;
        }
        set
        {
            if (null != _userName)
            {
                _userName.text = value;
            }
        }
    }

    public string Password
    {
        get
        {
            if (null != _password)
            {
                return this._password.text;
            }

            return string.Empty;
        }
        // The setter ignores the assigned value and writes a fixed mask, so the getter afterwards
        // returns the mask and not a real password.
        set
        {
            if (null != this._password)
            {
                this._password.text = "********";
            }
        }
    }

    public static MBLogin Instance
    {
        get;
        private set;
    }
}//END_MBLogin


class MBRootLogin : MBRootBase
{
    GameObject _panelLogin = null;

    protected override void OnPreInit()
    {
        Instance = this;
        _FindGameObjects();
    }

    protected override void OnPostInit()
    {
    }

    /// <summary>
    /// Adding the component triggers the dialog base's init sequence, where OnPreInit creates the
    /// three dialogs.
    /// </summary>
    public static void Initialise(GameObject root)
    {
        UnityEngine.Debug.Log("**************************************** add  MBRootLogin " + root);
        root.AddComponent<MBRootLogin>();
    }

    void _FindGameObjects()
    {
        CreateDialog("dialog_login", typeof(MBLogin));
        CreateDialog("dialog_modeselect", typeof(MBDialogLoginMenu));
        CreateDialog("dialog_serverselect", typeof(MBDialogServerSelList));
    }

    void OnDestroy()
    {
        Instance = null;
    }

    public void ShowPanelLogin(bool isShow)
    {
        if (null != _panelLogin)
        {
            ExtendedGameObject.SetActiveDeeply(_panelLogin, isShow);
        }
    }

    public static MBRootLogin Instance
    {
        get;
        private set;
    }
}//END_MBRootLogin
