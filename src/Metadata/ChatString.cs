/*
 * Holds chat message strings, a word color string, a voice volume and the enable_asr switch. _Load
 * reads them from a binary stream in alphabetical order of field name, and most are strings behind
 * presence flags.
 */
using System;
using System.IO;

namespace Metadata
{
	[Serializable]
	internal class ChatString : Config
	{
		/**********************配置变量**********************/
		public string buyHornMsg;
		
		public string iWebStopServerMsg;
		
		public string whisperSelfWarning;
		
		public string wordColor;

		public string chatEmotion;
		
		public string lockChat;
		
		public string unLockChat;
		
		public string voiceTooShort;
		
		/// <summary>
		/// Read as a bare eight-byte double, between voiceTooShort and whisperSelfWarning. It comes
		/// after voiceTooShort because "voiv" sorts after "voic".
		/// </summary>
		public double voiveVolume;

		/// <summary>
		/// Read as a single bare boolean rather than as a presence flag. Its byte is the value
		/// itself, and nothing follows it before the flag for iWebStopServerMsg.
		/// </summary>
		public bool enable_asr;
		/**********************配置变量**********************/

		
		/// <summary>
		/// 加载数据的方法
		/// </summary>
		/// <param name="reader"></param>
		protected override void _Load(BinaryReader reader)
		{
            // 配置变量 : buyHornMsg
			if(reader.ReadBoolean())
			{
				this.buyHornMsg = reader.ReadString();
			}
            // 配置变量 : chatEmotion
			if(reader.ReadBoolean())
			{
				this.chatEmotion = reader.ReadString();
			}
            // 配置变量 : enable_asr
			this.enable_asr = reader.ReadBoolean();
            // 配置变量 : iWebStopServerMsg
			if(reader.ReadBoolean())
			{
				this.iWebStopServerMsg = reader.ReadString();
			}
            // 配置变量 : lockChat
			if(reader.ReadBoolean())
			{
				this.lockChat = reader.ReadString();
			}
            // 配置变量 : name
			if(reader.ReadBoolean())
			{
				this.name = reader.ReadString();
			}
            // 配置变量 : unLockChat
			if(reader.ReadBoolean())
			{
				this.unLockChat = reader.ReadString();
			}
            // 配置变量 : voiceTooShort
			if(reader.ReadBoolean())
			{
				this.voiceTooShort = reader.ReadString();
			}
            // 配置变量 : voiveVolume
			this.voiveVolume = reader.ReadDouble();
            // 配置变量 : whisperSelfWarning
			if(reader.ReadBoolean())
			{
				this.whisperSelfWarning = reader.ReadString();
			}
            // 配置变量 : wordColor
			if(reader.ReadBoolean())
			{
				this.wordColor = reader.ReadString();
			}
		}
	}
}
