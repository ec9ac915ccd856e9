/*
 * Holds the labels for a player context menu and the scopes in which it is visible, loaded from a
 * binary stream. _Load reads each string behind a presence flag in alphabetical order of field
 * names, ignoring case. The inherited name falls between MakeClubMinister and RideTogather, and
 * Visible is read last.
 */
using System;
using System.IO;
using UnityEngine;

namespace Metadata
{
	/// <summary>
	/// 个人信息
	/// </summary>
	[Serializable]
	public class PlayerMenu : Config {
		public string Detail;		// 查看资料string
		public string ChatWith;		// 私聊string
		public string Attention;		// 加关注string
		public string DelAttention;		// 取消关注string
		public string AddBlackList;		// 加入黑名单string
		public string DelBlackList;		// 取消黑名单string
		public string DelPlayer;		// 删除好友string
		public string Demise;		// 断绝关系string
		public string Lover;		// 典藏miniProfile中恋人关系所需的信息
		public string Close;
		public string ExpelMember;
		public string MakeClubMaster;
		public string MakeClubMinister;
		public string MakeClubMember;
		public string ClubInvite;
		public string ClubRecommend;

		public string FindTA;
		public string RideTogather;

		/// <summary>
		/// Each element is stored as a PlayerMenuVisible member name, not a number, so member names
		/// must stay stable for stored data to load.
		/// </summary>
		public PlayerMenuVisible[] Visible;		// 可见范围

		protected override void _Load(BinaryReader reader) {
			if(reader.ReadBoolean()) {
				this.AddBlackList = reader.ReadString();
			}
			
			if(reader.ReadBoolean()) {
				this.Attention = reader.ReadString();
			}
			
			if(reader.ReadBoolean()) {
				this.ChatWith = reader.ReadString();
			}
			
			if(reader.ReadBoolean()) {
				this.Close = reader.ReadString();
			}
			
			if(reader.ReadBoolean()) {
				this.ClubInvite = reader.ReadString();
			}
			
			if(reader.ReadBoolean()) {
				this.ClubRecommend = reader.ReadString();
			}
			
			if(reader.ReadBoolean()) {
				this.DelAttention = reader.ReadString();
			}
			
			if(reader.ReadBoolean()) {
				this.DelBlackList = reader.ReadString();
			}
			
			if(reader.ReadBoolean()) {
				this.DelPlayer = reader.ReadString();
			}
			
			if(reader.ReadBoolean()) {
				this.Demise = reader.ReadString();
			}
			
			if(reader.ReadBoolean()) {
				this.Detail = reader.ReadString();
			}
			
			if(reader.ReadBoolean()) {
				this.ExpelMember = reader.ReadString();
			}
			
			if(reader.ReadBoolean()) {
				this.FindTA = reader.ReadString();
			}
			
			if(reader.ReadBoolean()) {
				this.Lover = reader.ReadString();
			}
			
			if(reader.ReadBoolean()) {
				this.MakeClubMaster = reader.ReadString();
			}
			
			if(reader.ReadBoolean()) {
				this.MakeClubMember = reader.ReadString();
			}
			
			if(reader.ReadBoolean()) {
				this.MakeClubMinister = reader.ReadString();
			}
			
			if(reader.ReadBoolean()) {
				this.name = reader.ReadString();
			}
			
			if(reader.ReadBoolean()) {
				this.RideTogather = reader.ReadString();
			}
			
			if(reader.ReadBoolean()) {
				// Unlike string arrays, enum elements have no per-element flag, so every slot is
				// read. An unknown name makes Enum.Parse throw ArgumentException partway through.
				// Visible is already assigned by then, so the later slots keep the enum's zero
				// value.
				this.Visible = new PlayerMenuVisible[reader.ReadInt32()];
				for(int i = 0; i < this.Visible.Length; ++i) {
					this.Visible[i] = (PlayerMenuVisible)Enum.Parse(typeof(PlayerMenuVisible), reader.ReadString());
				}
			}
		}
	}

}
