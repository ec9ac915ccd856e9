/*
 * A world-channel chat dialog with text input, emoticons, quick phrases and press-to-talk voice.
 * Messages are written both to its own label and to a separate content dialog. That dialog pops up
 * for each new message unless expand mode is on, and Update hides it after the configured wait.
 * OnPostInit reads the content dialog, so SetUI must supply it first. Holding the voice button
 * mutes background music and records, with a 60-second limit; releasing it sends the clip through
 * an upload coroutine, while dragging off the button or hiding it cancels the recording.
 */
using Metadata;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

using ActivityControllers;
using ChannelType = ActivityControllers.ChannelType;
using Gameplay;

class UIDanceChat :MBDlgBase
{
	public const string DialogName = "dialog_danceChat";
	private Metadata.DialogWaitConfig _dalogWaitConfig = Metadata.Config.Item<Metadata.DialogWaitConfig>();
	private Metadata.ChatString _chatString = Metadata.Config.Item<Metadata.ChatString>();
	/// <summary>
	/// True while a local recording is in progress. It blocks a second start and blocks playback of
	/// voice links.
	/// </summary>
	bool isRecord = false;
	UIImageButton Button_emoticon;
	UIImageButton Button_quickInput;
	UIImageButton Button_expand;
	UIButton Button_send;
	UIImageButton Button_sendVoice;
	UICheckbox Checkbox_switch;
	UIInput Input;
	UIRichText Label_danceChatContent;
	/// <summary>
	/// Time of the last world message, used by Update to auto-hide the content dialog.
	/// </summary>
	float lastmsgtime = 0;
	protected override void OnPostInit()
	{
		Button_emoticon = this.GetDlgItem<UIImageButton>("Button_emoticon");
		Button_quickInput = this.GetDlgItem<UIImageButton>("Button_quickInput");
		Button_expand = this.GetDlgItem<UIImageButton>("Button_expand");
		Button_send = this.GetDlgItem<UIButton>("Button_send");
		Button_sendVoice = this.GetDlgItem<UIImageButton>("Button_sendVoice");
		Checkbox_switch = this.GetDlgItem<UICheckbox>("Checkbox_switch");
		Input = this.GetDlgItem<UIInput>("Input");
		Label_danceChatContent = this.GetDlgItem<UIRichText>("Label_danceChatContent");
		Label_danceChatContent.EmoticonMap = ChatMessenger.Emoticons();
		Label_danceChatContent.LinkCilck += OnLinkClick;
		UIEventListener.Get(Button_expand.gameObject).onClick += OnClickExpand;
		UIEventListener.Get(Button_emoticon.gameObject).onClick += OnClickEmoticon;
		UIEventListener.Get(Button_quickInput.gameObject).onClick += OnClickQuickInput;
		UIEventListener.Get(Button_send.gameObject).onClick += OnClickSendText;
		UIEventListener.Get(Button_sendVoice.gameObject).onPress += OnSendVoice;
		UIEventListener.Get(Button_sendVoice.gameObject).onDrag += OnDragVoice;
		UIEventListener.Get(Checkbox_switch.gameObject).onChecked += OnCheckSwitch;

		// The content dialog gets the same emoticons and link handler, so voice links work in both
		// views.
		_dlgContent_Content = _dlgContent.GetDlgItem<UIRichText>("Label_danceChatContent");
		_dlgContent_Content.EmoticonMap = ChatMessenger.Emoticons();
		_dlgContent_Content.LinkCilck += OnLinkClick;

        RefreshContent();
	}
	UISelectEmoticon _dlgEmoticon;
	UIQuickInput _dlgQuickInput;
	UIChatVoice _chatVoice;

	MBDlgBase _dlgContent;
	UIRichText _dlgContent_Content;

	public void SetUI(UISelectEmoticon _dlgEmoticon, UIQuickInput _dlgQuickInput, UIChatVoice _chatVoice, MBDlgBase _dlgContent)
	{
		this._dlgEmoticon = _dlgEmoticon;
		this._dlgQuickInput = _dlgQuickInput;
		this._chatVoice = _chatVoice;

		this._dlgContent = _dlgContent;

	}

	protected override void OnShowDialog()
	{
		// Both send buttons active at once is a mixed state; the switch is forced to checked, the
		// text layout.
		if (NGUITools.GetActive(Button_sendVoice.gameObject) && NGUITools.GetActive(Button_send.gameObject))
		{
			Checkbox_switch.isChecked = true;
			NGUITools.SetActive(Button_sendVoice.transform.FindChild("Label_uploading").gameObject, false);//缺少播放完成语音回调，此处防止UI卡在发送语音状态，（ 2014-09-26断线重连后可能会导致发送状态始终无法改变）
		}
	}
	void OnLinkClick(GameObject go, string param)
	{
		// Link format is "Voice_channel_length_id". For example, "Voice_0_5_abc" gives type
		// "Voice" and the parts "0", "5" and "abc", which play voice "abc" of length 5 on channel
		// 0. A parameter with no '_' after its first character is ignored.
		int index = param.IndexOf('_');
		if (index > 0)
		{
			string type = param.Substring(0, index);
			string value = param.Substring(index + 1);
			switch (type)
			{
			case "Voice":
				string[] p = value.Split('_');
				int count;
				int length;
				if (isRecord == false && int.TryParse(p[0], out count) && int.TryParse(p[1], out length))
				{
					ChatMessenger.PlayChatVoice((ChannelType)count, p[2], length, go);
				}
				break;
			}
		}
	}

	void OnCheckSwitch(GameObject go, bool state)
	{
		// Checked means text mode (emoticons, input, send); unchecked shows only the voice button.
		NGUITools.SetActive(Button_sendVoice.gameObject, !state);
		NGUITools.SetActive(Button_emoticon.gameObject, state);
		NGUITools.SetActive(Button_send.gameObject, state);
		NGUITools.SetActive(Input.gameObject, state);
	}

	bool is_expand = false;
	void OnClickExpand(GameObject go)
	{
		//显示聊天内容框，切换后续显示方式
		is_expand = !is_expand;
		// While expand is on, AppendMessage no longer pops the content dialog up.
		if (is_expand && _dlgContent.IsShow())
		{
			_dlgContent.Show(false);
		}
	}

	void OnClickEmoticon(GameObject go)
	{
		_dlgEmoticon.ShowDialog(delegate(string item)
		{
			// The 2 counts the brackets. For example, with maxChars 50 and 40 characters typed, a
			// 5-letter item gives 47 and is appended.
			if (Input.text.Length+item.Length+2 <= Input.maxChars)
				Input.text += "[" + item + "]";
		});
		_dlgQuickInput.Show(false);//互斥
	}

	void OnClickQuickInput(GameObject go)
	{
		_dlgQuickInput.Show(true);
		_dlgEmoticon.HideDialog();
	}

	void OnClickSendText(GameObject go)
	{
		// The input is cleared only when the send succeeds, so rejected text stays editable.
		if (ChatMessenger.SendChat(ChannelType.World, null, Input.text))
		{
			Input.text = string.Empty;
		}
	}

	void OnSendVoice(GameObject go, bool isPress)
	{
		if (isPress)//按下开始录制
		{
			if (isRecord == false)
			{
				BackgroundMusicPlayer.Instance().SetMute(true);//暂停背景音乐

				// If recording fails to start, the music is unmuted again and isRecord stays
				// false.
				if (ChatMessenger.StartRecord())
				{
					_chatVoice.ShowPanel(true);
					isRecord = true;
					//启动超时计时
					Game.StartCoroutine(_recordtimeout(60000));
				}
				else
				{
					BackgroundMusicPlayer.Instance().SetMute(false);//开始背景音乐
				}
			}
		}
		else//放开
		{
			if (isRecord == true)//本地录入状态，发送
			{
				BackgroundMusicPlayer.Instance().SetMute(false);//开始背景音乐

				if (ChatMessenger.StopRecord())
				{
					Game.StartCoroutine(_sendvoice());
				}
				if (_chatVoice != null)
					_chatVoice.Show(false);
				isRecord = false;
			}
			else
			{
				// Release without an active recording also stops any playback, and the panel hides
				// after a delay unless a new recording has started.
				ChatMessenger.StopRecord();
				ChatMessenger.StopPlayVoice();
				Game.StartCoroutine(_hideVoicePanel());
			}

		}

	}
	/// <summary>
	/// Marks the button as uploading, waits up to 10 seconds for the audio data, then sends it. A
	/// successful send holds the uploading state for another 10 seconds; either way the button is
	/// restored at the end.
	/// </summary>
	IEnumerator _sendvoice()
	{
		UploadVoiceStatus(true);
		yield return StartCoroutine(ChatMessenger.RequestAmrMp3Data(10f));
		if (!ChatMessenger.SendVoice(ChannelType.World, null))
		{
			Debug.Log("SendVoice Failed");
			ChatMessenger.StopPlayVoice();
		}
		else
		{
			yield return new WaitForSeconds(10f);
		}
		UploadVoiceStatus(false);
	}
	IEnumerator _recordtimeout(int time)
	{
		DateTime start = DateTime.Now;
		// Ends quietly once recording stops by any other path.
		while (isRecord)
		{
			double t = (DateTime.Now - start).TotalMilliseconds;
			if (t >= time)
			{
				Debug.Log("Record Timeout");
				// Reuses the release path, so the timeout sends the clip just as letting go would.
				OnSendVoice(null, false);
				yield break;
			}
			// In the final 10 seconds the panel gets the remaining milliseconds. For example, at
			// 52000 ms it receives 8000.
			if (t > time - 10000)
			{
				if (_chatVoice != null)
				{
					_chatVoice.Timeout = (float)(time - t);
				}
			}
			yield return null;
		}
	}
	IEnumerator _hideVoicePanel()
	{
		yield return new WaitForSeconds(1);
		if (!isRecord && _chatVoice != null)
		{
			_chatVoice.Show(false);
		}
	}

	void OnDragVoice(GameObject go, Vector2 v)
	{
		// Dragging off the voice button cancels: the recording is dropped, not sent.
		if (isRecord == true && UICamera.hoveredObject != go)
		{
			isRecord = false;
			_chatVoice.ShowPanel(false);

			BackgroundMusicPlayer.Instance().SetMute(false);//开始背景音乐
		}
	}

	internal void UploadVoiceStatus(bool uploading)
	{
		// Acts only on a real state change. Uploading needs an enabled button, and ending needs a
		// disabled one, so repeated calls do nothing.
		if (Button_sendVoice != null && Button_sendVoice.isEnabled == uploading)
		{
			NGUITools.SetActive(Button_sendVoice.transform.FindChild("Label_uploading").gameObject, uploading);
			NGUITools.SetActive(Button_sendVoice.transform.FindChild("Label").gameObject, !uploading);
			Button_sendVoice.isEnabled = !uploading;
		}
	}

	public void ForceEndRecord()
	{
		Debug.Log("UIDanceChat ForceEndRecord");
		OnSendVoice(null, false);
	}

    public void RefreshContent()
    {
		UIRichText _UIRichText = _dlgContent_Content;

		// Rebuilds both views from the stored history, keeping only world-channel messages, one
		// per line.
		var allMessages = ChatMessenger.GetAllMessages().Filter(p =>p.Channel == ChannelType.World).MapTo(m => m.ToString()).ToArray();
		var sortedMessages = string.Join("\r\n", allMessages);
		Label_danceChatContent.text = sortedMessages;
		_UIRichText.text = sortedMessages;

		//滚动到按钮
		_dlgContent_Content.ScrollToButtom();
		Label_danceChatContent.ScrollToButtom();
    }

	public void AppendMessage(ChatMessage2 msg)
	{
		if (msg.Channel == ChannelType.World)
		{
			// Restarts the auto-hide timer in Update.
			lastmsgtime = Time.time;

			Label_danceChatContent.AppendLine(msg.ToString());
			_dlgContent_Content.AppendLine(msg.ToString());

			if (!is_expand)
			{
				_dlgContent.Show(true);
			}
		}
	}
	void Update()
	{
		// Hiding the voice button mid-recording, for example by switching to text mode, cancels
		// the recording like a drag-off does.
		if (isRecord == true && !NGUITools.GetActive(Button_sendVoice.gameObject))
		{
			isRecord = false;
			_chatVoice.ShowPanel(false);

			BackgroundMusicPlayer.Instance().SetMute(false);//开始背景音乐
			ChatMessenger.StopPlayVoice();
			Game.StartCoroutine(_hideVoicePanel());
		}
		if (_dlgContent.IsShow())
		{
			// ChatOnMessage is in milliseconds. For example, 5000 hides the content dialog 5
			// seconds after the last message.
			if ((Time.time - lastmsgtime) * 1000 > _dalogWaitConfig.ChatOnMessage)
			{
				_dlgContent.Show(false);
			}
		}
	}
	public void SetInputText(string inputText)
	{
		Input.text = inputText;
	}
}
