/*
 * Bridges chat events to the chat UI. The constructor subscribes three handlers to ChatMessenger,
 * and Unsubscribe removes the same three. Each handler and public method forwards to the
 * UIChatRoot once SetChatRoot has supplied one, and does nothing while it is null. CreateRoutine
 * asks DialogManager to make sure the UI exists, and SetChatRoot sets Ready to whether a root is
 * held.
 */
using UnityEngine;
using System;
using System.Collections;
using DanceGame;
using Gameplay;
using ListItems;

namespace ActivityControllers
{
	public class ChatRoomController : ControllerBase
	{
		/// <summary>
		/// Stays null until SetChatRoot receives a root, so every call that forwards to the UI
		/// checks it first.
		/// </summary>
		private UIChatRoot uiChatRoot;
		
		public ChatRoomController(string name) : base(name)
		{
			ChatMessenger.AddListener(new Action<ChatMessage2>(OnInput));
			ChatMessenger.AddListener(new Action(OnInputStatus));
			ChatMessenger.AddCancelListener(new Action(OnInputStatusCancel));
		}
		
		private void OnInputStatusCancel()
		{
			if(uiChatRoot != null)
			{
				uiChatRoot.UploadVoiceStatus(false);
			}
		}
		
		private void OnInputStatus()
		{
			if(uiChatRoot != null)
			{
				uiChatRoot.RefreshContent();
			}
		}
		
		void OnInput(ChatMessage2 msg)
		{
			if(uiChatRoot != null)
			{
				uiChatRoot.AppendMessage(msg);
			}
		}
		
		public void SetChatInputText(string txt)
		{
			if(uiChatRoot != null)
			{
				uiChatRoot.SetInputText( txt );
			}
		}
		
		public override IEnumerator CreateRoutine()
		{
			return DialogManager.Instance().EnsureUI(typeof(UIChatRoot));
		}
		
		public void IsReady() 
		{
			if(uiChatRoot == null)
				return;
			uiChatRoot.ForceEndRecord();
		}
		
		public void ShowChatDialog(ChatMode word)
		{
			if(uiChatRoot == null)
				return;
			uiChatRoot.ShowDialog(word);
			// Inside the wait room the channel is forced to WaitChannel. Elsewhere, a leftover
			// WaitChannel falls back to OtherChannel, and any other channel is kept.
			if(WorldBase.Current().WorldType() == global::Metadata.WorldType.WaitRoom)
				uiChatRoot.Channel = ChannelType.WaitChannel;
			else if(uiChatRoot.Channel == ChannelType.WaitChannel)
				uiChatRoot.Channel = ChannelType.OtherChannel;
		}

		public void SetChatRoot(UIChatRoot root)
		{
			uiChatRoot = root;
			if(uiChatRoot == null) 
				Ready = false;
			else
				Ready = true;
		}
		
		public void ShowOfflineUI()
		{
			if(null == uiChatRoot)
				return;
			uiChatRoot.UIShowLogic4Offline();
		}
		public override void Unsubscribe ()
		{
			ChatMessenger.RemoveListener(new Action<ChatMessage2>(OnInput));
			ChatMessenger.RemoveListener(new Action(OnInputStatus));
			ChatMessenger.RemoveCancelListener(new Action(OnInputStatusCancel));
		}
	}
}
