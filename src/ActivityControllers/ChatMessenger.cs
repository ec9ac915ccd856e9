using System;
using System.Collections;
using System.Collections.Generic;
using DanceGame;
using Gameplay;
using LANRAREL;
using LANRAREL.Common;
using LANRAREL.IO;
using Metadata;
using UnityEngine;

namespace ActivityControllers
{
	/// <summary>
	/// The chat log and the chat sender. Received chat protocols and local notices become
	/// ChatMessage2 entries, kept up to MaxMessages, and every listener hears of each one. Text goes
	/// out on the protocol of its channel; a voice clip is recorded, sent once the file service has
	/// granted a token, and a voice link is fetched back from the file service to be heard.
	/// </summary>
	public static class ChatMessenger
	{
		public const int MaxMessages = 100;

		private static readonly List<ChatMessage2> messages = new List<ChatMessage2>();
		private static Action<ChatMessage2> messageListeners;
		private static Action refreshListeners;
		private static Action cancelListeners;
		private static Action voiceListeners;
		private static IDictionary<string, UIRichText.EmoticonInfo> emoticonMap;

		private static bool recording;
		private static float recordStart;
		private static float recordedSeconds;
		private static bool hasToken;
		private static bool tokenTimeout;
		private static string pendingPullFile;

		public static void AddListener(Action<ChatMessage2> listener) { messageListeners += listener; }
		public static void RemoveListener(Action<ChatMessage2> listener) { messageListeners -= listener; }
		public static void AddListener(Action listener) { refreshListeners += listener; }
		public static void RemoveListener(Action listener) { refreshListeners -= listener; }
		public static void AddCancelListener(Action listener) { cancelListeners += listener; }
		public static void RemoveCancelListener(Action listener) { cancelListeners -= listener; }
		public static void AddVoiceListener(Action listener) { voiceListeners += listener; }
		public static void RemoveVoiceListener(Action listener) { voiceListeners -= listener; }

		public static List<ChatMessage2> GetMessages()
		{
			return messages;
		}

		public static List<ChatMessage2> GetAllMessages() { return GetMessages(); }

		/// <summary>
		/// The emoticons of EmoticonConfig by name, built once.
		/// </summary>
		public static IDictionary<string, UIRichText.EmoticonInfo> GetEmoticonMap()
		{
			if (emoticonMap == null)
			{
				emoticonMap = new Dictionary<string, UIRichText.EmoticonInfo>();
				EmoticonConfig config = Config.Item<EmoticonConfig>();
				if (config != null && config.emoticons != null)
				{
					foreach (Emoticon emoticon in config.emoticons)
					{
						emoticonMap[emoticon.name] = new UIRichText.EmoticonInfo { Sprites = emoticon.sprites, FrameDurations = emoticon.interval };
					}
				}
			}
			return emoticonMap;
		}

		public static IDictionary<string, UIRichText.EmoticonInfo> Emoticons() { return GetEmoticonMap(); }

		public static void Reset()
		{
			messages.Clear();
			recording = false;
			recordedSeconds = 0f;
			hasToken = false;
			pendingPullFile = null;
			if (refreshListeners != null)
			{
				refreshListeners();
			}
		}

		private static void Append(ChatMessage2 message)
		{
			messages.Add(message);
			if (messages.Count > MaxMessages)
			{
				messages.RemoveRange(0, messages.Count - MaxMessages);
			}
			if (messageListeners != null)
			{
				messageListeners(message);
			}
			if (refreshListeners != null)
			{
				refreshListeners();
			}
		}

		/// <summary>
		/// A received chat protocol (whisper, room, speaker, club or system); other protocols, such
		/// as the post replies, add nothing.
		/// </summary>
		public static void OnChatProtocol(Protocol p)
		{
			switch (p.getProtocolType())
			{
				case 148:
				case 151:
				case 157:
				case 160:
				case 161:
					Append(new ChatMessage2(p));
					break;
			}
		}

		/// <summary>A system notice.</summary>
		public static void AddSystemMessage(string text)
		{
			Append(ChatMessage2.CreateSystem(text));
		}

		public static void ShowSystemMessage(string text) { AddSystemMessage(text); }
		public static void ShowSystemNotice(string text) { AddSystemMessage(text); }
		public static void ShowHint(string text) { AddSystemMessage(text); }
		public static void ShowMessage(string text) { AddSystemMessage(text); }

		/// <summary>A club notice.</summary>
		public static void AddFactionMessage(string text)
		{
			Append(ChatMessage2.CreateFaction(text));
		}

		/// <summary>
		/// The server refused a voice post for its token: the token is dropped and the clip too.
		/// </summary>
		public static void OnVoiceTokenRefused()
		{
			hasToken = false;
			CancelVoice();
		}

		public static bool SendText(ChannelType channel, string whisperTo, string text)
		{
			if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(text.Trim()))
			{
				return false;
			}
			text = WordFilter.Censor(text);
			switch (channel)
			{
				case ChannelType.Current:
					RequestSender.SendRoomChatMessage(text);
					return true;
				case ChannelType.Whisper:
					if (string.IsNullOrEmpty(whisperTo))
					{
						return false;
					}
					RequestSender.SendChatMessage(whisperTo, text);
					return true;
				case ChannelType.Club:
					RequestSender.SendFactionChatMessage(text);
					return true;
				case ChannelType.SmallHorn:
					RequestSender.SendSmallSpeakerMessage(text);
					return true;
				case ChannelType.BigHorn:
					RequestSender.SendHugeSpeakerMessage(text, SpeakerType.Huge);
					return true;
				case ChannelType.LuxuryHorn:
					RequestSender.SendHugeSpeakerMessage(text, SpeakerType.Special);
					return true;
			}
			return false;
		}

		public static bool SendChat(ChannelType channel, string whisperTo, string text) { return SendText(channel, whisperTo, text); }

		/// <summary>
		/// Starts recording a clip; false while one is being recorded.
		/// </summary>
		public static bool StartRecord()
		{
			if (recording)
			{
				return false;
			}
			recording = true;
			recordStart = Time.time;
			recordedSeconds = 0f;
			return true;
		}

		/// <summary>
		/// Ends the recording; a clip under one second is dropped with the too-short notice.
		/// </summary>
		public static bool EndVoice()
		{
			if (!recording)
			{
				return false;
			}
			recording = false;
			recordedSeconds = Time.time - recordStart;
			if (recordedSeconds < 1f)
			{
				recordedSeconds = 0f;
				ChatString chatString = Config.Item<ChatString>();
				if (chatString != null)
				{
					AddSystemMessage(chatString.voiceTooShort);
				}
				return false;
			}
			return true;
		}

		public static bool StopRecord() { return EndVoice(); }

		public static void CancelVoice()
		{
			recording = false;
			recordedSeconds = 0f;
			if (cancelListeners != null)
			{
				cancelListeners();
			}
		}

		public static void StopPlayVoice() { CancelVoice(); }

		/// <summary>
		/// Waits, up to timeout seconds, for the file service to grant the push token of the clip.
		/// </summary>
		public static IEnumerator UploadVoice(float timeout)
		{
			float end = Time.time + timeout;
			while (!hasToken && Time.time < end)
			{
				yield return null;
			}
		}

		public static IEnumerator RequestAmrMp3Data(float timeout) { return UploadVoice(timeout); }

		/// <summary>
		/// Posts the recorded clip on the channel; false when there is none or the channel takes no
		/// voice.
		/// </summary>
		public static bool SendVoice(ChannelType channel, string whisperTo)
		{
			if (recordedSeconds <= 0f)
			{
				return false;
			}
			bool timeout = !hasToken || tokenTimeout;
			switch (channel)
			{
				case ChannelType.Current:
					RequestSender.SendRoomChatMessageWithTimeout(timeout, null);
					break;
				case ChannelType.Whisper:
					if (string.IsNullOrEmpty(whisperTo))
					{
						return false;
					}
					RequestSender.SendChatMessageWithTimeout(whisperTo, timeout, null);
					break;
				case ChannelType.Club:
					RequestSender.SendFactionChatMessageWithTimeout(timeout, null);
					break;
				case ChannelType.BigHorn:
					RequestSender.SendHugeSpeakerMessageWithTimeout(timeout, SpeakerType.Huge, null);
					break;
				case ChannelType.LuxuryHorn:
					RequestSender.SendHugeSpeakerMessageWithTimeout(timeout, SpeakerType.Special, null);
					break;
				default:
					return false;
			}
			recordedSeconds = 0f;
			return true;
		}

		/// <summary>
		/// A voice link was clicked: the clip's file is asked of the file service.
		/// </summary>
		public static void SetVoiceHiperLink(ChannelType channel, string fileName, long voiceLength, GameObject link)
		{
			pendingPullFile = fileName;
			ProtocolSender.SendProtocol(new GtPullFileGetToken { roleid = LocalPlayer.GetInstance().GetId(), message_type = 0 });
		}

		public static void PlayChatVoice(ChannelType channel, string fileName, long voiceLength, GameObject link) { SetVoiceHiperLink(channel, fileName, voiceLength, link); }

		public static void OnGtTokenNotify(GtTokenNotify p)
		{
			if (p == null)
			{
				return;
			}
			if (p.is_pull != 0)
			{
				if (pendingPullFile != null)
				{
					GtLinkClient.GetInstance().SendProtocol(new PullFile { roleid = p.roleid, seq = p.seq, ftype = p.message_type, token_type = p.gt_token_type, token = p.gt_token, filename = new Octets(pendingPullFile) });
				}
				return;
			}
			hasToken = true;
			tokenTimeout = p.gt_token_type == 0;
		}

		public static void OnGtCanPushFileWithoutToken(GtCanPushFileWithoutToken p)
		{
			if (p != null && p.retcode == 0)
			{
				hasToken = true;
				tokenTimeout = p.gt_token_type == 0;
			}
		}

		public static void OnGtPullFileGetTokenRe(GtPullFileGetToken_Re p)
		{
			if (p != null && p.retcode != 0)
			{
				pendingPullFile = null;
			}
		}

		/// <summary>
		/// The asked clip has arrived; the voice listeners hear that its playing is over.
		/// </summary>
		public static void OnPullFileResp(PullFileResp p)
		{
			pendingPullFile = null;
			if (voiceListeners != null)
			{
				voiceListeners();
			}
		}
	}
}
