/*
 * Runs the chat overlay: it creates nine child dialogs, wires their buttons and tabs, and switches
 * between hidden, button-only, mini and full layouts through the Mode property. Messages come from
 * ChatMessenger, either rebuilt in full by RefreshContent or added one by one by AppendMessage;
 * the full view is filtered by six channel tabs, while the mini view shows everything. Text and
 * hold-to-talk voice go out on the channel held by the Channel property, which also keeps the
 * matching tab checked and the channel button labels in step. OnPreInit must create the dialogs
 * before OnPostInit looks up their widgets and registers handlers. The static Instance and the
 * controller link exist only from the end of OnPostInit until OnRelease.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Metadata;


public class UIChatRoot : MBRootBase
{
    /// <summary>
    /// Prefab names passed to CreateDialog; the other three dialogs in _CreateUIDialog use inline
    /// names.
    /// </summary>
    public const string DialogButtonName = "dialog_buttonLeft";
    public const string DialogFullName = "dialog_chatfull";
    public const string DialogMiniName = "dialog_chatmini";
    public const string DialogHornName = "dialog_horn";
    public const string DialogVoiceName = "dialog_voice";
    public const string DialogExpandName = "dialog_expandButtons";

    /// <summary>
    /// True only while a hold-to-talk recording is running. OnSendVoice sets and clears it, and
    /// OnDragVoice and Update clear it. It also stops _recordtimeout and makes Voice link clicks do
    /// nothing.
    /// </summary>
    private bool isRecord = false;

    /// <summary>
    /// Backing field for Mode; always assign through Mode so the dialogs are shown or hidden to
    /// match.
    /// </summary>
    private ActivityControllers.ChatMode mode;
    private ActivityControllers.ChatRoomController _controller;
    private MBDlgBase _dlgChatButton;
    private MBDlgBase _dlgChatFull;
    private MBDlgBase _dlgChatMini;
    private UIChatHorn _dlgChatHorn;
    private MBDlgBase _dlgChatExpand;
    private UISelectEmoticon _dlgEmoticon;
    private UIChannelSelect _channelSelect;
    private UIChatVoice _chatVoice;
    private UIQuickInput _dlgQuickInput;

    private UIImageButton _Button_back;
    private UIImageButton _Button_chat;

    private UIImageButton Button_channelSelectFull;
    private UIImageButton Button_sendFull;
    private UIImageButton Button_sendVoiceFull;
    private UIImageButton Button_emoticonFull;
    private UICheckbox Checkbox_SwitchFull;
    private UIInput InputFull;
    private UIRichText Label_chatContentFull;
    private UICheckbox _Checkbox0;
    private UICheckbox _Checkbox1;
    private UICheckbox _Checkbox2;
    private UICheckbox _Checkbox3;
    private UICheckbox _Checkbox4;
    private UICheckbox _Checkbox5;
    private UIImageButton Button_channelSelect;
    private UIImageButton Button_send;
    private UIImageButton Button_sendVoice;
    private UIImageButton Button_emoticon;
    private UIImageButton Button_quickInput;
    private UIImageButton Button_expand;
    private UICheckbox Checkbox_switchMini;
    private UIInput Input;
    private UIRichText Label_chatContentMini;
    private UILabel _Checkbox1_Label;
    private UISprite _Checkbox1_Background;

    /// <summary>
    /// Supplies the channel-button captions used by the Channel setter.
    /// </summary>
    private ChatSendChannelConfig _chatSendChannelConfig = Config.Item<ChatSendChannelConfig>();
	/// <summary>
	/// Its ChatOnMessage value is the time, compared in milliseconds in Update, that the mini
	/// dialog stays up after a message while in BUTTON mode.
	/// </summary>
	private DialogWaitConfig _dalogWaitConfig = Config.Item<DialogWaitConfig>();
	private ChatString _chatString = Config.Item<ChatString>();

    public UIChatRoot()
    {
    }

    /// <summary>
    /// Detaches from the controller. The null check covers an object destroyed before OnPreInit has
    /// set _controller.
    /// </summary>
    private void OnDestroy()
    {
        if (_controller!=null)
        {
            _controller.SetChatRoot(null);
        }
    }

    protected override void OnPreInit()
    {
        // The controller is fetched here, but it only gets a reference to this root at the end of
        // OnPostInit.
        _controller = UIControllerManager.GetUIController<ActivityControllers.ChatRoomController>("UIChatController");
        _CreateUIDialog();
	}

    /// <summary>
    /// Hides the whole chat root when offline and shows it when connected; any other network state
    /// leaves visibility as it is.
    /// </summary>
    public void UIShowLogic4Offline()
    {
        if (LANRAREL.NetworkState.Offline == Game.Instance.NetworkState)
        {
            NGUITools.SetActive(gameObject, false);
        }
        else if (LANRAREL.NetworkState.Connected == Game.Instance.NetworkState)
        {
            NGUITools.SetActive(gameObject, true);
        }
    }

    protected override void OnPostInit()
    {
        // Widgets must be looked up before _RegisterEvent, because each registration is skipped
        // when its widget is null.
        _InitUIComponent();
        _RegisterEvent();
        // Both voice buttons start with their uploading caption hidden; UploadVoiceStatus toggles
        // it during an upload.
        NGUITools.SetActive(Button_sendVoice.transform.FindChild("Label_uploading").gameObject, false);
        NGUITools.SetActive(Button_sendVoiceFull.transform.FindChild("Label_uploading").gameObject, false);
        this.RefreshContent();

		//小框聊天初始化。
        Label_chatContentMini.text = string.Join("\r\n", ActivityControllers.ChatMessenger.GetMessages().MapTo(m => m.ToString()).ToArray());
        // Scrolls so the newest line is visible; ScrollTopAlign was set to false when the label
        // was set up.
        Label_chatContentMini.ScrollToButtom();

        // Instance is published only after every widget and handler is in place, and OnRelease
        // clears it again.
        Instance = this;
        _controller.SetChatRoot(this);

        this.UIShowLogic4Offline();
    }

    protected override void OnRelease()
    {
        Instance = null;
        _controller.SetChatRoot(null);
    }

	//显示对话框
    public void ShowDialog(ActivityControllers.ChatMode mode)
    {
        Mode = mode;
    }

    private void _CreateUIDialog()
    {
        // Each dialog is created from its prefab name and kept as a component. _InitDlgChatMini
        // reads widgets from both the mini and the expand dialogs, so all of them must exist
        // first.
        _dlgChatFull = this.CreateDialog<MBDlgBase>(DialogFullName).GetComponent<MBDlgBase>();
        _dlgChatMini = this.CreateDialog<MBDlgBase>(DialogMiniName).GetComponent<MBDlgBase>();
        _dlgChatButton = this.CreateDialog<MBDlgBase>(DialogButtonName).GetComponent<MBDlgBase>();
        _dlgChatHorn = this.CreateDialog<UIChatHorn>(DialogHornName).GetComponent<UIChatHorn>();
        _dlgChatExpand = this.CreateDialog<MBDlgBase>(DialogExpandName).GetComponent<MBDlgBase>();
        _dlgEmoticon = this.CreateDialog<UISelectEmoticon>("dialog_emoticon").GetComponent<UISelectEmoticon>();
        _channelSelect = this.CreateDialog<UIChannelSelect>("dialog_channelSelect").GetComponent<UIChannelSelect>();
        _chatVoice = this.CreateDialog<UIChatVoice>(DialogVoiceName).GetComponent<UIChatVoice>();
        _dlgQuickInput = this.CreateDialog<UIQuickInput>("dialog_quickInput").GetComponent<UIQuickInput>();
    }

    private void _InitUIComponent()
    {
        _InitDlgChatFull();
        _InitDlgChatMini();
        _InitDlgChatButton();
    }

    private void _InitDlgChatFull()
    {
        if (_dlgChatFull != null)
        {
            Button_channelSelectFull = _dlgChatFull.GetChildComponent<UIImageButton>("Button_channelSelectFull");
            Button_sendFull = _dlgChatFull.GetChildComponent<UIImageButton>("Button_sendFull");
            Button_sendVoiceFull = _dlgChatFull.GetChildComponent<UIImageButton>("Button_sendVoiceFull");
            Button_emoticonFull = _dlgChatFull.GetChildComponent<UIImageButton>("Button_emoticon");
            Checkbox_SwitchFull = _dlgChatFull.GetChildComponent<UICheckbox>("Checkbox_SwitchFull");
            // Checked means text mode (input field and send button); unchecked shows the
            // hold-to-talk button instead. See OnCheckSwitch.
            Checkbox_SwitchFull.isChecked = true;
            InputFull = _dlgChatFull.GetChildComponent<UIInput>("InputFull");
            Label_chatContentFull = _dlgChatFull.GetChildComponent<UIRichText>("Label_chatContentFull");
            // Both content labels share the messenger's emoticon map, so bracketed emoticon names
            // inserted by OnClickEmoticon can be resolved.
            Label_chatContentFull.EmoticonMap = ActivityControllers.ChatMessenger.GetEmoticonMap();
            Label_chatContentFull.ScrollTopAlign = false;

            // Tab filters for the full view, in order: all, current, whisper, horns, team, club.
            // IsShow and the Channel setter depend on this mapping.
            _Checkbox0 = _dlgChatFull.GetChildComponent<UICheckbox>("Checkbox_01");
            _Checkbox1 = _dlgChatFull.GetChildComponent<UICheckbox>("Checkbox_02");
            _Checkbox2 = _dlgChatFull.GetChildComponent<UICheckbox>("Checkbox_03");
            _Checkbox3 = _dlgChatFull.GetChildComponent<UICheckbox>("Checkbox_04");
            _Checkbox4 = _dlgChatFull.GetChildComponent<UICheckbox>("Checkbox_05");
            _Checkbox5 = _dlgChatFull.GetChildComponent<UICheckbox>("Checkbox_06");

            // The current-channel tab's label and background are kept so that Update can grey them
            // out outside the wait room.
            _Checkbox1_Label = _Checkbox1.transform.Find("Label").GetComponent<UILabel>();
            _Checkbox1_Background = _Checkbox1.transform.Find("Background").GetComponent<UISprite>();
        }
    }

    private void _InitDlgChatMini()
    {
        if (_dlgChatMini != null)
        {
            Button_channelSelect = _dlgChatMini.GetDlgItem<UIImageButton>("ctrlgroup_new/Button_channelSelect");
            Button_send = _dlgChatMini.GetDlgItem<UIImageButton>("ctrlgroup_new/Button_send");
            Button_sendVoice = _dlgChatMini.GetDlgItem<UIImageButton>("ctrlgroup_new/Button_sendVoice");
            Button_expand = _dlgChatMini.GetDlgItem<UIImageButton>("ctrlgroup_new/Button_expand");

            // The emoticon, quick-input and text/voice switch controls for mini mode live in the
            // expand dialog, not in the mini dialog itself.
            Button_emoticon = _dlgChatExpand.GetDlgItem<UIImageButton>("Button_emoticon");
            Button_quickInput = _dlgChatExpand.GetDlgItem<UIImageButton>("Button_quickInput");
            Checkbox_switchMini = _dlgChatExpand.GetDlgItem<UICheckbox>("Checkbox_switch");
            Checkbox_switchMini.isChecked = true;

            Input = _dlgChatMini.GetDlgItem<UIInput>("ctrlgroup_new/Input");
            Label_chatContentMini = _dlgChatMini.GetDlgItem<UIRichText>("ctrlgroup_new/Label_chatContentMini");
            Label_chatContentMini.EmoticonMap = ActivityControllers.ChatMessenger.GetEmoticonMap();
            Label_chatContentMini.ScrollTopAlign = false;
        }
    }

    private void _InitDlgChatButton()
    {
        if (_dlgChatButton != null)
        {
            _Button_chat = _dlgChatButton.GetDlgItem<UIImageButton>("Button_chatLeftBottom");
        }
    }

    private void _RegisterEvent()
    {
        // Backing out of the full dialog falls back to mini mode. Returning true is passed back to
        // the dialog's back handler.
        _dlgChatFull.EventBackButton = (g, h) =>
			{
				Mode = ActivityControllers.ChatMode.MINI;
                return true;
			};

        if (_Button_chat != null)
        {
            UIEventListener.Get(_Button_chat.gameObject).onClick += OnClickChat;
        }

        if (Button_channelSelectFull != null)
        {
            UIEventListener.Get(Button_channelSelectFull.gameObject).onClick += OnClickChannelSelect;
        }

        if (Button_channelSelect != null)
        {
            UIEventListener.Get(Button_channelSelect.gameObject).onClick += OnClickChannelSelect;
        }

        if (Button_sendFull != null)
        {
            UIEventListener.Get(Button_sendFull.gameObject).onClick += OnClickSendText;
        }

        if (Button_send != null)
        {
            UIEventListener.Get(Button_send.gameObject).onClick += OnClickSendText;
        }

        if (Button_sendVoiceFull != null)
        {
            UIEventListener b4 = UIEventListener.Get(Button_sendVoiceFull.gameObject);
            b4.onPress += OnSendVoice;
            b4.onDrag += OnDragVoice;
        }

        if (Button_sendVoice != null)
        {
            UIEventListener b5 = UIEventListener.Get(Button_sendVoice.gameObject);
            b5.onPress += OnSendVoice;
            b5.onDrag += OnDragVoice;
        }

        if (Checkbox_SwitchFull != null)
        {
            UIEventListener.Get(Checkbox_SwitchFull.gameObject).onChecked += OnCheckSwitch;
        }

        if (Checkbox_switchMini != null)
        {
            UIEventListener.Get(Checkbox_switchMini.gameObject).onChecked += OnCheckSwitch;
            // Toggling the mini text/voice switch also closes the expand panel.
            UIEventListener.Get(Checkbox_switchMini.gameObject).onClick += g => { _dlgChatExpand.Show(false); };
        }

        if (_Checkbox0 != null)
        {
            UIEventListener.Get(_Checkbox0.gameObject).onChecked += OnCheck0;
        }

        if (_Checkbox1 != null)
        {
            UIEventListener.Get(_Checkbox1.gameObject).onChecked += OnCheck1;
        }

        if (_Checkbox2 != null)
        {
            UIEventListener.Get(_Checkbox2.gameObject).onChecked += OnCheck2;
        }

        if (_Checkbox3 != null)
        {
            UIEventListener.Get(_Checkbox3.gameObject).onChecked += OnCheck3;
        }

        if (_Checkbox4 != null)
        {
            UIEventListener.Get(_Checkbox4.gameObject).onChecked += OnCheck4;
        }

        if (_Checkbox5 != null)
        {
            UIEventListener.Get(_Checkbox5.gameObject).onChecked += OnCheck5;
        }

        // Player, voice and faction-apply links in both chat views and in the horn banner all go
        // to OnLinkClick.
        Label_chatContentMini.LinkCilck += OnLinkClick;
        Label_chatContentFull.LinkCilck += OnLinkClick;
        _dlgChatHorn.LinkCilck += OnLinkClick;

        if (Button_emoticon != null)
        {
            // These bindings use assignment, which replaces any onClick handler already on the
            // object instead of adding to it.
            UIEventListener.Get(Button_emoticon.gameObject).onClick = OnClickEmoticon;
        }

        if (Button_emoticonFull != null)
        {
            UIEventListener.Get(Button_emoticonFull.gameObject).onClick = OnClickEmoticon;
        }

        if (Button_quickInput != null)
        {
            UIEventListener.Get(Button_quickInput.gameObject).onClick = OnClickQuickInput;
        }

        if (Button_expand != null)
        {
            UIEventListener.Get(Button_expand.gameObject).onClick = OnClickExpand;
        }
    }

    /// <summary>
    /// Toggles the expand panel that holds the mini-mode emoticon, quick-input and switch controls.
    /// </summary>
    private void OnClickExpand(GameObject go)
    {
        _dlgChatExpand.Show(!_dlgChatExpand.IsShow());
    }
  
    /// <summary>
    /// Link parameters have the form type_value, split at the first underscore. For example,
    /// "Player_1001" gives type "Player" and value "1001". A parameter with no underscore, or one
    /// that starts with an underscore, is ignored.
    /// </summary>
    private void OnLinkClick(GameObject go, string param)
    {
        int p = param.IndexOf('_');
        if (p > 0)
        {
            string type = param.Substring(0, p);
            string value = param.Substring(p + 1);

            switch (type)
            {
                case "Player":
                    {
                        long id = 0;
                        // Clicking your own name does nothing; any other parseable id opens the
                        // player menu once the name and gender lookup returns.
                        if (long.TryParse(value, out id) && id != Gameplay.LocalPlayer.GetInstance().GetId())
                        {
                            ActivityControllers.PlayerQueries.GetNameById(id, (roleID, name, gender) => ListItems.UIControllerProvider.GetPlayerMenu().ShowPlayerMenu(id, gender, name));
                            break;
                        }
                    }
                    break;
                case "Voice":
                    {
                        // Voice links are ignored while recording. The value is read as
                        // channel_duration_key, and it only takes effect when the first two parts
                        // parse as integers.
                        if (!isRecord)
                        {
                            string[] str = value.Split('_');
                            int channel, voicetime;
                            if (int.TryParse(str[0], out channel) && int.TryParse(str[1], out voicetime))
                            {
                                ActivityControllers.ChatMessenger.SetVoiceHiperLink((ActivityControllers.ChannelType)channel, str[2], voicetime, go);
                            }
                        }
                    }
                    break;
                case "factionapply":
                    {
                        long roleid = 0;
                        try
                        {
                            // The value is roleid_text. The text after the underscore fills the
                            // confirmation string, and confirming sends the faction apply request
                            // for that role.
                            int i = value.IndexOf('_');
                            roleid = long.Parse(value.Substring(0, i));

							String gs = Activities.PlayerIdMapper.GetInstance().GetStrings().applyConfirm;
							if(gs!=null)
							{
								gs = string.Format(gs,value.Substring(i+1));

								var dialogData = ListItems.SysMessageController.Popup(gs, ListItems.PopupMessage.MessageBoxStyle.Confirm);
								dialogData.OnConfirm = userdata =>
								{
									DanceGame.RequestSender.SendFactionApplyDefault(roleid, 2);
								};
							}
							else
							{
								DanceGame.RequestSender.SendFactionApplyDefault(roleid, 2);
							}
                        }
                        catch(Exception)
                        {
                            roleid = 0;
                        }

                    }
                    break;
            }
        }
    }

    private void OnClickChat(GameObject go)
    {
        UnityEngine.Debug.Log("Switch Dialog Full/Mini");
        _dlgChatExpand.Show(false);
        // Each click moves one step through BUTTON to MINI to FULL and back to BUTTON; HIDE has no
        // case and stays as it is.
        switch (Mode)
        {
            case ActivityControllers.ChatMode.BUTTON:
                Mode = ActivityControllers.ChatMode.MINI;
                break;
            case ActivityControllers.ChatMode.MINI:
                Mode = ActivityControllers.ChatMode.FULL;
                break;
            case ActivityControllers.ChatMode.FULL:
                Mode = ActivityControllers.ChatMode.BUTTON;
                break;
        }
    }

    private void OnClickEmoticon(GameObject go)
    {
		// The picked emoticon name is added in square brackets, so the length check counts two
		// extra characters. For example, with 10 characters typed, a 3-letter name and maxChars
		// 20, 10+3+2=15 fits. The full input is used in FULL mode when it fits; otherwise the mini
		// input is tried.
		_dlgEmoticon.ShowDialog(s =>
			{
				if (Mode == ActivityControllers.ChatMode.FULL && InputFull.text.Length + s.Length + 2 <= InputFull.maxChars)
				{
					InputFull.text += "[" + s + "]";
				}
				else if (Input.text.Length + s.Length + 2 <= Input.maxChars)
				{
					Input.text += "[" + s + "]";
				}
			});

        _dlgChatExpand.Show(false);
        _dlgQuickInput.Show(false);
        // Rechecking the mini switch puts the mini view back in text mode so the inserted emoticon
        // can be seen.
        Checkbox_switchMini.isChecked = true;
    }

    private void OnClickQuickInput(GameObject go)
    {
        _dlgQuickInput.Show(true);
        _dlgEmoticon.HideDialog();
        _dlgChatExpand.Show(false);
    }

    private void OnClickChannelSelect(GameObject go)
    {
		// The picked channel goes through the Channel setter, which also updates tabs and button
		// captions.
		_channelSelect.ShowDialog(channel => { Channel = channel; });
    }

    private void OnClickSendText(GameObject go)
    {
        // The text is taken from the input of the current mode. Both inputs are cleared only when
        // SendText reports success, so a failed send keeps the typed text.
        if (ActivityControllers.ChatMessenger.SendText(Channel, preWhisper, Mode == ActivityControllers.ChatMode.FULL ? InputFull.text : Input.text))
        {
            InputFull.text = string.Empty;
            Input.text = string.Empty;
        }
    }

    /// <summary>
    /// Writes into whichever input is visible in the current mode; the other input is left
    /// unchanged.
    /// </summary>
    public void SetInputText(string inputText)
    {
        if (Mode == ActivityControllers.ChatMode.FULL)
            InputFull.text = (inputText);
        else
            Input.text = (inputText);
    }

    /// <summary>
    /// Press starts recording, and release stops it and sends. The recording panel and 60-second
    /// timeout start only if StartRecord succeeds.
    /// </summary>
    private void OnSendVoice(GameObject go, bool isPress)
    {
        if (isPress)
        {
            if (!isRecord)
            {
                // Music is muted before StartRecord is checked. If StartRecord fails, isRecord
                // stays false and the music is unmuted again at once.
                Gameplay.BackgroundMusicPlayer.Instance().SetMute(true);
                if (ActivityControllers.ChatMessenger.StartRecord())
                {
                    _chatVoice.ShowPanel(true);
                    isRecord = true;
                    Game.StartCoroutine(_recordtimeout(60000));
                }
                else
                {
                    Gameplay.BackgroundMusicPlayer.Instance().SetMute(false);
                }
            }
        }
        else
        {
            // Normal release: music is unmuted, and if EndVoice succeeds the upload and send run
            // as a coroutine. The panel closes either way.
            if (isRecord)
            {
                Gameplay.BackgroundMusicPlayer.Instance().SetMute(false);
                if (ActivityControllers.ChatMessenger.EndVoice())
                {
                    Game.StartCoroutine(_sendvoice());
                }
                if (_chatVoice != null)
                {
                    _chatVoice.Show(false);
                }
                isRecord = false;
            }
            else
            {
                // A release with no active recording, such as after OnDragVoice or Update
                // cancelled it, still ends and cancels the voice and closes the panel after a
                // delay.
                ActivityControllers.ChatMessenger.EndVoice();
                ActivityControllers.ChatMessenger.CancelVoice();
                Game.StartCoroutine(_hideVoicePanel());
            }
        }
    }

    /// <summary>
    /// Disables both voice buttons, waits for the upload (argument 10) to finish, then sends on the
    /// current channel and whisper target. After a successful send the buttons stay disabled for
    /// another ten seconds; after a failure the voice is cancelled and the buttons are enabled at
    /// once.
    /// </summary>
    private IEnumerator _sendvoice()
    {
        this.UploadVoiceStatus(true);
        yield return StartCoroutine(ActivityControllers.ChatMessenger.UploadVoice(10));
        if (!ActivityControllers.ChatMessenger.SendVoice(Channel, preWhisper))
        {
            UnityEngine.Debug.Log("SendVoice Failed");
            ActivityControllers.ChatMessenger.CancelVoice();
        }
        else
        {
            yield return new WaitForSeconds(10);
        }
        this.UploadVoiceStatus(false);
    }

    /// <summary>
    /// Polls every frame while recording. In the last 10000 ms it sends the remaining time to the
    /// voice panel; for example, with time 60000 and 52000 ms elapsed, Timeout becomes 8000. At
    /// 60000 ms it acts like a release. The loop ends as soon as isRecord turns false.
    /// </summary>
    private IEnumerator _recordtimeout(int time)
    {
        DateTime start = DateTime.Now;
        while (isRecord)
        {
            double ts = (DateTime.Now - start).TotalMilliseconds;
            if (ts >= time)
            {
                UnityEngine.Debug.Log("Record Timeout");
                OnSendVoice(null, false);
                yield break;
            }

            if (ts > time - 10000)
            {
                if (_chatVoice != null)
                    _chatVoice.Timeout = (float)(time - ts);
            }

            yield return null;
        }
    }

    /// <summary>
    /// The one-second delay lets the panel linger. It stays open if a new recording has started in
    /// the meantime.
    /// </summary>
    private IEnumerator _hideVoicePanel()
    {
        yield return new WaitForSeconds(1f);
        if (!isRecord)
        {
            if (_chatVoice != null)
                _chatVoice.Show(false);
        }
    }

    /// <summary>
    /// Ends a recording from outside as if the button had been released, including the send if one
    /// was in progress.
    /// </summary>
    public void ForceEndRecord()
    {
        UnityEngine.Debug.Log("UIChatRoot ForceEndRecord");
        OnSendVoice(null, false);
    }

    /// <summary>
    /// Dragging off the pressed voice button cancels the recording. Only the flag, panel and music
    /// are reset here; the following release goes through the not-recording path in OnSendVoice,
    /// which cancels the voice.
    /// </summary>
    private void OnDragVoice(GameObject go, Vector2 v)
    {
        if (isRecord && UICamera.hoveredObject != go)
        {
            isRecord = false;
            _chatVoice.ShowPanel(false);
            Gameplay.BackgroundMusicPlayer.Instance().SetMute(false);
        }
    }

    /// <summary>
    /// state true shows the text input and send button, and false shows the hold-to-talk button,
    /// each only for the layout matching the current Mode. Mode must already be set before this
    /// runs; go is not used.
    /// </summary>
    private void OnCheckSwitch(GameObject go, bool state)
    {
        NGUITools.SetActive(Button_sendVoiceFull.gameObject, Mode == ActivityControllers.ChatMode.FULL && !state);
        NGUITools.SetActive(Button_sendVoice.gameObject, Mode != ActivityControllers.ChatMode.FULL && !state);
        NGUITools.SetActive(Button_sendFull.gameObject, Mode == ActivityControllers.ChatMode.FULL && state);
        NGUITools.SetActive(Button_send.gameObject, Mode != ActivityControllers.ChatMode.FULL && state);
        NGUITools.SetActive(Button_emoticonFull.gameObject, Mode == ActivityControllers.ChatMode.FULL && state);
        NGUITools.SetActive(InputFull.gameObject, Mode == ActivityControllers.ChatMode.FULL && state);
        NGUITools.SetActive(Input.gameObject, Mode != ActivityControllers.ChatMode.FULL && state);
    }

    private void OnCheck0(GameObject go, bool ischecked)
    {
        if (ischecked)
            this.RefreshContent();
    }

    private void OnCheck1(GameObject go, bool ischecked)
    {
        // The current-channel tab only selects the sending channel in the wait room; elsewhere
        // checking it has no effect, and Update keeps it disabled there.
        if (ischecked && Gameplay.WorldBase.Current().WorldType() == Metadata.WorldType.WaitRoom)
        {
            Channel = ActivityControllers.ChannelType.Current;
            this.RefreshContent();
        }
    }

    private void OnCheck2(GameObject go, bool ischecked)
    {
        if (ischecked)
        {
            Channel = ActivityControllers.ChannelType.Whisper;
            this.RefreshContent();
        }
    }

    /// <summary>
    /// The horns and team tabs only refilter the view; they do not change the sending channel.
    /// </summary>
    private void OnCheck3(GameObject go, bool ischecked)
    {
        if (ischecked)
            this.RefreshContent();
    }

    private void OnCheck4(GameObject go, bool ischecked)
    {
        if (ischecked)
            this.RefreshContent();
    }

    private void OnCheck5(GameObject go, bool ischecked)
    {
        if (ischecked)
        {
            Channel = ActivityControllers.ChannelType.Club;
            this.RefreshContent();
        }
    }
    #region property
    /// <summary>
    /// Setting Mode stores the value, then shows or hides the full, mini and button dialogs. The
    /// button dialog is shown only if it is hidden. MINI and FULL also re-apply their own
    /// text/voice switch so the right controls appear.
    /// </summary>
    public ActivityControllers.ChatMode Mode
    {
        get { return mode; }
        set
        {
            mode = value;
            switch (value)
            {
                case ActivityControllers.ChatMode.HIDE:
                    _dlgChatFull.Show(false);
                    _dlgChatMini.Show(false);
                    _dlgChatButton.Show(false);
                    break;
                case ActivityControllers.ChatMode.BUTTON:
                    _dlgChatFull.Show(false);
                    _dlgChatMini.Show(false);
                    if(!_dlgChatButton.IsShow())_dlgChatButton.Show(true);
                    break;
                case ActivityControllers.ChatMode.MINI:
                    _dlgChatFull.Show(false);
                    _dlgChatMini.Show(true);
                     if(!_dlgChatButton.IsShow())_dlgChatButton.Show(true);
                    OnCheckSwitch(null, Checkbox_switchMini.isChecked);
                    break;
                case ActivityControllers.ChatMode.FULL:
                    _dlgChatFull.Show(true);
                    _dlgChatMini.Show(false);
                    if(!_dlgChatButton.IsShow())_dlgChatButton.Show(true);
                    OnCheckSwitch(null, Checkbox_SwitchFull.isChecked);
                    break;
            }
        }
    }

    /// <summary>
    /// The mini view always lists every message, while the full view lists only those that pass
    /// IsShow for the checked tabs. Both scroll to the newest line.
    /// </summary>
    public void RefreshContent()
    {
        Label_chatContentMini.text = string.Join("\r\n", ActivityControllers.ChatMessenger.GetMessages().MapTo(m => m.ToString()).ToArray());
        Label_chatContentFull.text = string.Join("\r\n", ActivityControllers.ChatMessenger.GetMessages().Filter(m => IsShow(m.Channel)).MapTo(m => m.ToString()).ToArray());
        Label_chatContentFull.ScrollToButtom();
        Label_chatContentMini.ScrollToButtom();
    }

    /// <summary>
    /// Returns true if any checked tab covers the channel; the all tab covers every channel. One
    /// horn tab covers small, big and luxury horns. For example, a Team message with only the
    /// whisper tab checked is hidden.
    /// </summary>
    private bool IsShow(ActivityControllers.ChannelType channel)
    {
        if (_Checkbox0.isChecked)
        {
            return true;
        }

        if (_Checkbox1.isChecked && channel == ActivityControllers.ChannelType.Current)
        {
            return true;
        }

        if (_Checkbox2.isChecked && channel == ActivityControllers.ChannelType.Whisper)
        {
            return true;
        }

        if (_Checkbox3.isChecked)
        {
            if (channel == ActivityControllers.ChannelType.SmallHorn || channel == ActivityControllers.ChannelType.BigHorn || channel == ActivityControllers.ChannelType.LuxuryHorn)
            {
                return true;
            }
        }

        if (_Checkbox4.isChecked && channel == ActivityControllers.ChannelType.Team)
        {
            return true;
        }

        if (_Checkbox5.isChecked && channel == ActivityControllers.ChannelType.Club)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Sending channel used by text and voice; it starts as Current.
    /// </summary>
    private ActivityControllers.ChannelType channel = ActivityControllers.ChannelType.Current;
    public ActivityControllers.ChannelType Channel
    {
        get { return channel; }
        // Stores the channel, checks its tab if that tab is not checked yet, and writes the
        // caption on both channel buttons. Whisper uses the target name when one is set. Any
        // channel not listed, Team included, throws.
        set
        {
            channel = value;
            string buttonText = string.Empty;
            switch (channel)
            {
                case ActivityControllers.ChannelType.Current:
                    if (!_Checkbox1.isChecked) _Checkbox1.isChecked = true;
                    buttonText = _chatSendChannelConfig.current;
                    break;
                case ActivityControllers.ChannelType.Whisper:
                    if (!_Checkbox2.isChecked) _Checkbox2.isChecked = true;
                    buttonText = string.IsNullOrEmpty(preWhisper) ? _chatSendChannelConfig.whisper:preWhisper;
                    break;
                case ActivityControllers.ChannelType.Club:
                    if (!_Checkbox5.isChecked) _Checkbox5.isChecked = true;
                    buttonText = _chatSendChannelConfig.club;
                    break;
                 case ActivityControllers.ChannelType.SmallHorn:
                    if (!_Checkbox3.isChecked) _Checkbox3.isChecked = true;
                    buttonText = _chatSendChannelConfig.smallhorn;
                     break;
                 case ActivityControllers.ChannelType.BigHorn:
                    if (!_Checkbox3.isChecked) _Checkbox3.isChecked = true;
                    buttonText = _chatSendChannelConfig.bighorn;
                     break;
                 case ActivityControllers.ChannelType.LuxuryHorn:
                    if (!_Checkbox3.isChecked) _Checkbox3.isChecked = true;
                    buttonText = _chatSendChannelConfig.luxuryhorn;
                     break;
                default:
                    throw new Exception("ChatChannel Error---->" + channel);
            }

            Button_channelSelectFull.GetChildComponent<UILabel>("Label").text = (buttonText);
            Button_channelSelect.GetChildComponent<UILabel>("Label").text = (buttonText);
        }
    }

    /// <summary>
    /// Whisper target name, passed with every text and voice send and shown as the whisper caption
    /// when it is not empty.
    /// </summary>
    private string preWhisper = string.Empty;

    public void SetWhisper(string name)
    {
        // The name is stored before Channel is set so that the setter shows it on the channel
        // buttons.
        preWhisper = name;
        Channel = ActivityControllers.ChannelType.Whisper;
    }

	public static UIChatRoot Instance
	{
	    get;
	    private set;
	}
    #endregion

    #region message publish

    /// <summary>
    /// Big and luxury horn messages also go to the horn banner, with the flag false or true. In
    /// BUTTON mode the mini dialog pops up, and Update hides it again after ChatOnMessage
    /// milliseconds. The message is always appended to the mini view, and to the full view only if
    /// it passes the current tab filter.
    /// </summary>
    public void AppendMessage(ActivityControllers.ChatMessage2 msg)
    {
        if (msg.Channel == ActivityControllers.ChannelType.BigHorn)
        {
            _dlgChatHorn.Show(false, msg.ToString());
        }
        else if(msg.Channel == ActivityControllers.ChannelType.LuxuryHorn)
        {
            _dlgChatHorn.Show(true, msg.ToString());
        }

	    this.lastmsgtime = Time.time;
        if (this.Mode == ActivityControllers.ChatMode.BUTTON)
        {
            _dlgChatMini.Show(true);
            OnCheckSwitch(null, Checkbox_switchMini.isChecked);
        }

        Label_chatContentMini.AppendLine(msg.ToString());
        if (IsShow(msg.Channel))
        {
            Label_chatContentFull.AppendLine(msg.ToString());
        }
    }
    #endregion

    /// <summary>
    /// Time.time in seconds of the last appended message, used with the popup timeout in Update.
    /// </summary>
    private float lastmsgtime = 0;

    private void Update()
    {
        if (isRecord)
        {
            // If the voice button of the current layout has been hidden during a recording, for
            // example by switching to text, the recording is cancelled.
            if ((Mode == ActivityControllers.ChatMode.MINI && !NGUITools.GetActive(Button_sendVoice.gameObject))
              || (Mode == ActivityControllers.ChatMode.FULL && !NGUITools.GetActive(Button_sendVoiceFull.gameObject)))
            {
                isRecord = false;
                _chatVoice.ShowPanel(false);
                Gameplay.BackgroundMusicPlayer.Instance().SetMute(false);
                ActivityControllers.ChatMessenger.CancelVoice();
                Game.StartCoroutine(_hideVoicePanel());
            }
        }
        // Keeps the current-channel tab enabled and white only in the wait room, grey otherwise.
        // It writes only when the state changes.
        bool isEnableWorldCheckBox = Gameplay.WorldBase.Current().WorldType() == WorldType.WaitRoom;
        if ((null != _Checkbox1) && _Checkbox1.enabled != isEnableWorldCheckBox)
        {
            _Checkbox1.enabled = isEnableWorldCheckBox;
            _Checkbox1_Label.color = isEnableWorldCheckBox ? Color.white : Color.gray;
            _Checkbox1_Background.color = isEnableWorldCheckBox ? Color.white : Color.gray;
        }

        // Seconds since the last message are turned into milliseconds. For example, a message at
        // 100.0 s and now 103.5 s gives 3500; if that is over ChatOnMessage, the mini popup is
        // hidden.
        if(Mode == ActivityControllers.ChatMode.BUTTON && (Time.time - lastmsgtime) * 1000 > _dalogWaitConfig.ChatOnMessage && _dlgChatMini.IsShow())
        {
            _dlgChatMini.Show(false);
        }
    }

    internal void UploadVoiceStatus(bool uploading)
    {
		// Acts only on a real change: start needs the button still enabled, and end needs it
		// disabled. Both voice buttons swap their caption for the uploading label and are disabled
		// during the upload.
		if (Button_sendVoice != null && Button_sendVoice.isEnabled == uploading)
		{
			NGUITools.SetActive(Button_sendVoice.transform.FindChild("Label_uploading").gameObject, uploading);
			NGUITools.SetActive(Button_sendVoice.transform.FindChild("Label").gameObject, !uploading);
			NGUITools.SetActive(Button_sendVoiceFull.transform.FindChild("Label_uploading").gameObject, uploading);
			NGUITools.SetActive(Button_sendVoiceFull.transform.FindChild("Label").gameObject, !uploading);

			Button_sendVoice.isEnabled = !uploading;
			Button_sendVoiceFull.isEnabled = !uploading;
		}
    }


}
