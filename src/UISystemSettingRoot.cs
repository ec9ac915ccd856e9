/*
 * Drives the options dialog. The options and contact-us dialogs are created before init, and their
 * widgets are wired after init. While the dialog is open, each setting change goes straight into
 * the settings controller. Opening caches the controller's values so Cancel can write them back;
 * OK saves and, if the graphics preset changed, runs a coroutine that tears down or reloads UI
 * prefabs behind a loading screen. Tabs for normal, latency and graphics settings switch which
 * sub-panel is active. The controller is bound to this root after init and unbound on destroy.
 */
using System.Collections;
using UnityEngine;
using Metadata;
using ListItems;
using ActivityControllers;
using Activities;
using Gameplay;
using App.Layout;
using DanceGame;
using GraphicsLevel = ActivityControllers.SystemSettings.GraphicQuality;

public class UISystemSettingRoot : MBRootBase 
{

    public const string DialogName = "dialog_option";

    private int lastChange;

    /// <summary>
    /// Settings controller fetched in OnPreInit; the widgets read from it in UpdateUI and write to
    /// it from their handlers.
    /// </summary>
    private SystemSettingsController _controller;
	
	// game options dialog
	private MBDlgBase _dlgOption;
	// contact us dialog
    private MBDlgBase _dlgContactUs;

    private GameObject subdialog_normalSettings;
    private GameObject subdialog_pSetting;
    private GameObject subdialog_graphicSettings;



    //设置项数值缓存(点击取消按钮时恢复)
    private float _SoundVolume;
    /// <summary>
    /// Show fills each cache field from a differently named controller property, e.g. _SoundVolume
    /// from Latency and _banRoomInvite from IsPlaybackActive. OnClickCancel must write each field
    /// back to that same property.
    /// </summary>
    private float _MusicVolume;
    private bool _IsMute;
    private bool _banRoomInvite;
    private bool _AutoReady;
    private bool _HasDancers;
    private int _musicDelay;
    private GraphicsLevel _graphicLevel;
	private bool _hideDanceScene;
  

    // normal setting
    private UICheckbox Checkbox_normalSetting;
    private UISlider _sliderSound;
	private UISlider _sliderMusic;
	private UIImageButton _buttonOK;
	private UIImageButton _buttonCancel;
	private UICheckbox _checkbox0;
	private UICheckbox _checkbox1;
    private UICheckbox _checkbox2;
    private UICheckbox _checkbox3;
    private UIImageButton button_exit;
    private UIImageButton button_contactUs;
    private UIImageButton button_platformInfo;

    /// <summary>
    /// Text after the '|' in the exit button's label. When it is set, the exit button shows it as a
    /// message instead of quitting.
    /// </summary>
    private string _userIdHint;

    // ping setting
    private UICheckbox Checkbox_pSetting;
	private UIImageButton Button_add;
    private UIImageButton button_default;//默认按钮，设置标准延迟200
	private UIImageButton Button_minus;
	private UILabel Label_delay;

    // graphic setting
    private UICheckbox Checkbox_graphicSetting;
    private UICheckbox checkbox_sceneSwitch;
    private UICheckbox Checkbox_graphicLow;
    private UICheckbox Checkbox_graphicHigh;










    // contact us widget
    private UIImageButton button_close;



    /// <summary>
    /// Passes null to undo the BindSettingsRoot(this) made in OnPostInit.
    /// </summary>
    void OnDestroy()
    {
        _controller.BindSettingsRoot(null);
    }

    protected override void OnPreInit()
    {
        // The dialogs are created here so that _InitUIComponent, called from OnPostInit, can find
        // their widgets.
        _controller = UIControllerManager.GetUIController<SystemSettingsController>("UISystemSettingController");

        // create UI dialog
        _CreateUIDialog();
    }

    protected override void OnPostInit()
    {
        _InitUIComponent();
        _RegisterEvent();

        // 默认打开音效界面, update UI when open it, update values stored in UIRoot
        Checkbox_normalSetting.isChecked = true;

        _controller.BindSettingsRoot(this);
    }

    /// <summary>
    /// Returns false and does nothing if the options dialog was not created. Opening caches the
    /// current controller values before the dialog appears, so Cancel restores what was in effect
    /// at open time; closing leaves the cache untouched. UpdateUI runs in both cases.
    /// </summary>
    public bool Show(bool isShow)
    {
        if (_dlgOption == null)
            return false;

        if (isShow) {
            _SoundVolume = _controller.Latency;
            _MusicVolume = _controller.LatencyOffset;
            _IsMute = _controller.LatencyAuto;
            _banRoomInvite = _controller.IsPlaybackActive;
            _AutoReady = _controller.UseCustomLatency;
            _HasDancers = _controller.IsMonitoring;
            _musicDelay = _controller.LatencyMs;
            _hideDanceScene = _controller.IsLowLatencyMode;
            _graphicLevel = _controller.Preset;
        }
        if (isShow) {
            _dlgOption.DoModal();
        }
        else {
            _dlgOption.Show(false);
        }
            
        UpdateUI();
        return true;
    }

    /// <summary>
    /// Copies controller values into whichever widgets were found, skipping null ones, so the
    /// dialog reflects the controller after opening, closing or a cancel.
    /// </summary>
    private void UpdateUI()
    {
        if (_sliderSound != null) {
            _sliderSound.sliderValue = _controller.Latency;
        }
        if (_sliderMusic != null) {
            _sliderMusic.sliderValue = _controller.LatencyOffset;
        }
        if (_checkbox0 != null) {

            _checkbox0.isChecked = _controller.LatencyAuto;
        }
        if (_checkbox1 != null) {

            _checkbox1.isChecked = _controller.UseCustomLatency;
        }
        if (_checkbox2 != null) {

            _checkbox2.isChecked = _controller.IsMonitoring;
        }
        if (_checkbox3 != null) {

            _checkbox3.isChecked = _controller.IsPlaybackActive;
        }
        if (Label_delay != null) {
            Label_delay.text = _controller.LatencyMs.ToString();
        }
        if (checkbox_sceneSwitch != null) {
            checkbox_sceneSwitch.isChecked = _controller.IsLowLatencyMode;
        }

        // The preset is read as two-way: Level0 checks the high box and enables the scene switch,
        // and any other preset checks the low box and disables the switch.
        if (_controller.Preset == GraphicsLevel.Level0) {
            if (Checkbox_graphicHigh != null) {

                Checkbox_graphicHigh.isChecked = true;
            }
            if (checkbox_sceneSwitch != null) {
                checkbox_sceneSwitch.enabled = true;
            }
        }
        else {
            if (Checkbox_graphicLow != null) {

                Checkbox_graphicLow.isChecked = true;
            }
            if (checkbox_sceneSwitch != null) {
                checkbox_sceneSwitch.enabled = false;

            }
        }

        // Only these two network states hide the platform info button; nothing here shows it
        // again.
        if (Game.Instance.NetworkState == LANRAREL.NetworkState.Offline)
        {
            NGUITools.SetActive(button_platformInfo.gameObject, false);
        }
        else if (Game.Instance.NetworkState == LANRAREL.NetworkState.OnlineCrossGateway)
        {
            NGUITools.SetActive(button_platformInfo.gameObject, false);
        }

        // Contact-us visibility follows SystemConfig's IsContactUsOpen on every refresh.
        NGUITools.SetActive(button_contactUs.gameObject, Config.Item<SystemConfig>().IsContactUsOpen);
    }

    private void _CreateUIDialog()
    {
        _CreateDlgSystemSetting();
    }
	
	private void _CreateDlgSystemSetting()
	{
		// If CreateDialog gives null, the field stays null; Show then returns false, and
		// _InitUIComponent skips that dialog's widgets.
		GameObject uiObject = CreateDialog<MBDlgBase>(DialogName);
		if (uiObject != null) {
			_dlgOption = uiObject.GetComponent<MBDlgBase>();
		}
        uiObject = CreateDialog<MBDlgBase>("dialog_contactUs");
        if (uiObject != null)
        {
            _dlgContactUs = uiObject.GetComponent<MBDlgBase>();
        }
	}

    /// <summary>
    /// Looks up every widget by path under the two dialogs. _RegisterEvent dereferences these
    /// fields, so it has to run after this.
    /// </summary>
    private void _InitUIComponent()
    {
		if (_dlgOption != null) {
			Checkbox_normalSetting = _dlgOption.GetDlgItem<UICheckbox>("Checkbox_normalSetting");
			Checkbox_pSetting = _dlgOption.GetDlgItem<UICheckbox>("Checkbox_pSetting");
            Checkbox_graphicSetting = _dlgOption.GetDlgItem<UICheckbox>("Checkbox_graphicSetting");

            subdialog_normalSettings = _dlgOption.transform.Find("content2/subdialog_normalSettings").gameObject;

            _sliderSound = _dlgOption.GetDlgItem<UISlider>("content2/Slider01");
            _sliderMusic = _dlgOption.GetDlgItem<UISlider>("content2/Slider02");
            _buttonOK = _dlgOption.GetDlgItem<UIImageButton>("button_confirm");
            _buttonCancel = _dlgOption.GetDlgItem<UIImageButton>("button_cancel");
            _checkbox0 = _dlgOption.GetDlgItem<UICheckbox>("content2/checkbox01");
            _checkbox1 = _dlgOption.GetDlgItem<UICheckbox>("content2/checkbox02");
            _checkbox2 = _dlgOption.GetDlgItem<UICheckbox>("content2/checkbox03");
            _checkbox3 = _dlgOption.GetDlgItem<UICheckbox>("content2/checkbox04");
            
            button_exit = _dlgOption.GetDlgItem<UIImageButton>("content2/button_exit");
            //set button_exit's label text
            if(button_exit.transform.GetComponentNull<UILabel>("Label") != null)
            {
                UILabel l_label = button_exit.transform.GetComponentNull<UILabel>("Label");
                string[] l_exitLabels = l_label.text.Split('|');
                if (l_exitLabels != null && l_exitLabels.Length > 1)
                {
                    _userIdHint = l_exitLabels[1];
                    l_label.text = l_exitLabels[0];
                }
            }

            button_contactUs = _dlgOption.GetDlgItem<UIImageButton>("content2/button_contactUs");
            button_platformInfo = _dlgOption.GetDlgItem<UIImageButton>("content2/button_platformInfo");

            subdialog_pSetting = _dlgOption.transform.Find("content2/subdialog_pSetting").gameObject;

            Button_add = _dlgOption.GetDlgItem<UIImageButton>("content2/Button_add");
            button_default = _dlgOption.GetDlgItem<UIImageButton>("content2/button_default");
            Button_minus = _dlgOption.GetDlgItem<UIImageButton>("content2/Button_minus");
            Label_delay = _dlgOption.GetDlgItem<UILabel>("content2/Label_delay");


            subdialog_graphicSettings = _dlgOption.transform.Find("content2/subdialog_graphicSettings").gameObject;

            checkbox_sceneSwitch = _dlgOption.GetDlgItem<UICheckbox>("content2/checkbox_sceneSwitch");
            Checkbox_graphicHigh = _dlgOption.GetDlgItem<UICheckbox>("content2/ctrlgroup_graphicQuality/Checkbox_graphicHigh");
            Checkbox_graphicLow = _dlgOption.GetDlgItem<UICheckbox>("content2/ctrlgroup_graphicQuality/Checkbox_graphicLow");
        }
        if (_dlgContactUs != null)
        {
            button_close = _dlgContactUs.GetDlgItem<UIImageButton>("content/button_close");
        }
    }

    /// <summary>
    /// Returns its argument unchanged; the latency buttons pass their step of 5 through it.
    /// </summary>
    private int GetLatencyValue(int latency)
    {
        return latency;
    }

    private void _RegisterEvent()
    {
		// Each tab checkbox shows its own sub-panel and hides the other two. Only the checked
		// event acts, so unchecking a tab changes nothing.
		UIEventListener.Get(Checkbox_normalSetting.gameObject).onChecked += delegate(GameObject go, bool ischecked) {
			if(ischecked)
            {
                NGUITools.SetActive(subdialog_normalSettings, true);
                NGUITools.SetActive(subdialog_pSetting, false);
                NGUITools.SetActive(subdialog_graphicSettings, false);
            }
		};

		UIEventListener.Get(Checkbox_pSetting.gameObject).onChecked += delegate(GameObject go, bool ischecked) {
			if(ischecked)
            {
                NGUITools.SetActive(subdialog_normalSettings, false);
                NGUITools.SetActive(subdialog_pSetting, true);
                NGUITools.SetActive(subdialog_graphicSettings, false);
            }
		};

        UIEventListener.Get(Checkbox_graphicSetting.gameObject).onChecked += delegate(GameObject go, bool ischecked) {
			if(ischecked)
            {
                NGUITools.SetActive(subdialog_normalSettings, false);
                NGUITools.SetActive(subdialog_pSetting, false);
                NGUITools.SetActive(subdialog_graphicSettings, true);
            }
		};


        // Slider moves apply to the controller at once; Cancel undoes them from the cache.
        _sliderSound.onValueChange += delegate(float value) {
            _controller.Latency = value;
        };
        
		_sliderMusic.onValueChange += delegate(float value) {
			_controller.LatencyOffset = value;
		};

        
        
        UIEventListener.Get(_buttonOK.gameObject).onClick += OnClickOK;
		
        UIEventListener.Get(_buttonCancel.gameObject).onClick += OnClickCancel;

		UIEventListener.Get(_checkbox0.gameObject).onChecked += OnChecked0;

		UIEventListener.Get(_checkbox1.gameObject).onChecked += OnChecked1;

        UIEventListener.Get(_checkbox2.gameObject).onChecked += OnChecked2;

        UIEventListener.Get(_checkbox3.gameObject).onChecked += OnChecked3;

        // With a hint, the message replaces %playerid% with the platform user ID and %roleid% with
        // the local player's ID. Without one, a confirm popup exits the game, but only when the
        // platform does not handle exit itself; otherwise nothing happens here.
        UIEventListener.Get(button_exit.gameObject).onClick += delegate(GameObject g) {
            if(!string.IsNullOrEmpty(_userIdHint))
            {
                string l_strMsg = _userIdHint.Replace("%playerid%", PlatformObject.GetInstance().GetUserAccount().UserId);
                l_strMsg = l_strMsg.Replace("%roleid%", LocalPlayer.GetInstance().GetId().ToString());
                SysMessageController.Popup(l_strMsg);
            }
            else
            {
                if (!ApiManager.PlatformApi.IsExitHandledByPlatform())
                {
                    PopupMessage l_popup = SysMessageController.Popup(ErrorMessages.Instance().CommonStrings.quit_game, PopupMessage.MessageBoxStyle.Confirm);
                    l_popup.OnOk = delegate(MessageContext context)
                    {
                        ApiManager.PlatformApi.ExitGame();
                        //退出游戏程序
                        Application.Quit();
                    };
                }
            }
        };

        UIEventListener.Get(button_contactUs.gameObject).onClick += delegate(GameObject g)
        {
            _dlgContactUs.DoModal();
        };

        UIEventListener.Get(button_platformInfo.gameObject).onClick += delegate(GameObject g)
        {
            ApiManager.PlatformApi.ShowConsortiumBoard();
        };


        // Each press moves LatencyMs by 5, e.g. 200 to 205, and the label shows the value read
        // back from the controller. No bounds are applied here.
        UIEventListener.Get(Button_add.gameObject).onClick += delegate(GameObject g) {
			_controller.LatencyMs = _controller.LatencyMs + GetLatencyValue(5);
            Label_delay.text = _controller.LatencyMs.ToString();
        };

        UIEventListener.Get(button_default.gameObject).onClick += delegate(GameObject g)
        {
            _controller.LatencyMs = 200;
            Label_delay.text = _controller.LatencyMs.ToString();
        };

        UIEventListener.Get(Button_minus.gameObject).onClick += delegate(GameObject g) {
            _controller.LatencyMs = _controller.LatencyMs - GetLatencyValue(5);
            Label_delay.text = _controller.LatencyMs.ToString();
        };

        // Sends interface number 14 each time the options dialog is shown.
        _dlgOption.EventDialogShow = delegate(MBDlgBase g) {
			RequestSender.SendOpenInterface(14);
		};
        UIEventListener.Get(button_close.gameObject).onClick += delegate(GameObject g)
        {
            _dlgContactUs.Show(false);
        };

        // The low and high boxes both set the preset, so whichever event fires decides it.
        UIEventListener.Get(Checkbox_graphicLow.gameObject).onChecked += OnCheckedGraphicLow;
        UIEventListener.Get(Checkbox_graphicHigh.gameObject).onChecked += OnCheckedGraphicHigh;

        UIEventListener.Get(checkbox_sceneSwitch.gameObject).onChecked += OnCheckedSceneSwitch;

	}

    /// <summary>
    /// Saves, closes, then compares the preset with the value cached on open. Moving to Level1
    /// releases conductor, common prefab and guide resources. It destroys each loaded UI prefab
    /// after calling MarkUiReady for its level name, clears the list, releases player effects, then
    /// runs GraphicSwitchToLow. Any other new preset runs GraphicSwitchToHigh.
    /// </summary>
    private void OnClickOK(GameObject go)
    {
        SystemSettings.Save();

        Show(false);

        if (_graphicLevel != _controller.Preset) {
            if (_controller.Preset == GraphicsLevel.Level1) {
                Conductor.Instance.ReleaseAll();
                CommonPrefabs.Instance.ReleaseAll();
                PlayerGuideManager.Instance().ReleaseGlitters();

                foreach(GameObject uiObject in Game.Instance.UIPrefabs_Data)
                {
                    UiLoader.MarkUiReady(UIRootObjectMananger.GetLevelName(uiObject));
                    GameObject.DestroyObject(uiObject);
                }
                Game.Instance.UIPrefabs_Data.Clear();

                Player.ReleaseAllGfx();

                Game.StartCoroutine(GraphicSwitchToLow());
            }
            else {
                Game.StartCoroutine(GraphicSwitchToHigh());
            }
        }
    }


    /// <summary>
    /// Opens the loading screen and feeds it Game.CurProgress through the progress delegate: 0 at
    /// start, 0.5 after the common prefabs load, and 1 after the guide's world-entered step. The
    /// null yields let a frame pass between steps.
    /// </summary>
    System.Collections.IEnumerator GraphicSwitchToLow() {

        MBLoadingUIRoot.Instance.Open();
        Game.CurProgress = 0f;
        
        MBLoadingProgress.progressDelegate = delegate()
        {
            
            return Game.CurProgress;
        };

        yield return Game.StartCoroutine(CommonPrefabs.LoadCommonPrefabs());

        Game.CurProgress = 0.5f;
        
        yield return null;

        PlayerGuideManager.Instance().OnWorldEntered();
        Game.CurProgress = 1f;
        yield return null;

        MBLoadingUIRoot.Instance.Close();
    }

    /// <summary>
    /// Loads two UI levels, each with LoadLevelWithFlag(false) and then LoadLevel, and runs the
    /// collector once after each level. Progress goes 0, 0.2, 0.5, 0.7 and 1. Both patch flags are
    /// set before the loading screen closes.
    /// </summary>
    System.Collections.IEnumerator GraphicSwitchToHigh()
    {
        MBLoadingUIRoot.Instance.Open();
        Game.CurProgress = 0f;

        MBLoadingProgress.progressDelegate = delegate()
        {

            return Game.CurProgress;
        };
        yield return Game.StartCoroutine(UiLoader.LoadLevelWithFlag("UIPrefabs_DanceData", false));
        Game.CurProgress = 0.2f;
        yield return Game.StartCoroutine(UiLoader.LoadLevel("UIPrefabs_DanceData"));
        Game.CurProgress = 0.5f;
        MBCollector.Instace.StartOnce();



        PatchConfig.HasPatched = true;
        yield return Game.StartCoroutine(UiLoader.LoadLevelWithFlag("UIPrefabs_WaitHallData", false));
        Game.CurProgress = 0.7f;

        yield return Game.StartCoroutine(UiLoader.LoadLevel("UIPrefabs_WaitHallData"));
        
        MBCollector.Instace.StartOnce();

        PatchConfig.IsDownloading = true;

        Game.CurProgress = 1f;
        MBLoadingUIRoot.Instance.Close();
    }

	/// <summary>
	/// Writes every cached value back through the controller setters, which also reverts live
	/// slider and checkbox changes made while the dialog was open. The Show(false) at the end runs
	/// UpdateUI, so the widgets show the restored values.
	/// </summary>
	private void OnClickCancel(GameObject go)
	{
		// 恢复数值
		_controller.Latency = _SoundVolume;


		_controller.LatencyOffset = _MusicVolume;
		_controller.LatencyAuto = _IsMute;
		_controller.UseCustomLatency = _AutoReady;
		_controller.IsMonitoring = _HasDancers;
		_controller.LatencyMs = _musicDelay;
        _controller.IsLowLatencyMode = _hideDanceScene;
        _controller.Preset = _graphicLevel;
        _controller.IsPlaybackActive = _banRoomInvite;
        
        // 关闭UI窗口
		Show (false);
	}

    /// <summary>
    /// Checkbox handlers apply at once: checkbox01 drives LatencyAuto, 02 UseCustomLatency, 03
    /// IsMonitoring and 04 IsPlaybackActive.
    /// </summary>
    private void OnChecked0(GameObject go, bool value)
    {
        _controller.LatencyAuto = value;

    }

    private void OnChecked1(GameObject go, bool value)
    {
        _controller.UseCustomLatency = value;
    }

    private void OnChecked2(GameObject go, bool value)
    {
        _controller.IsMonitoring = value;
    }

    private void OnChecked3(GameObject go, bool value)
    {
        _controller.IsPlaybackActive = value;
    }


    /// <summary>
    /// Checking low sets Level1, forces low latency mode on and locks the scene switch checked.
    /// Unchecking low only sets Level0.
    /// </summary>
    private void OnCheckedGraphicLow(GameObject go, bool value) {
        if (value) {
            _controller.Preset = GraphicsLevel.Level1;
        }
        else {
            _controller.Preset = GraphicsLevel.Level0;
        }

        if (value) {
            _controller.IsLowLatencyMode = true;
            checkbox_sceneSwitch.isChecked = true;
            checkbox_sceneSwitch.enabled = false;
        }
    }

    /// <summary>
    /// Checking high sets Level0 and re-enables the scene switch. Its checked state stays as the
    /// low box left it.
    /// </summary>
    private void OnCheckedGraphicHigh(GameObject go, bool value)
    {
        if (value)
        {
            _controller.Preset = GraphicsLevel.Level0;
        }
        else
        {
            _controller.Preset = GraphicsLevel.Level1;
        }

        if (value) {
            checkbox_sceneSwitch.enabled = true;
        }
    }


    private void OnCheckedSceneSwitch(GameObject go, bool value) {
        _controller.IsLowLatencyMode = value;
    } 


    /// <summary>
    /// True only while the options dialog exists and reports itself shown.
    /// </summary>
    public bool Visible
    {
        get { return _dlgOption != null && _dlgOption.IsShow(); }
    }
}
