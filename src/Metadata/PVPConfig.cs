/*
 * Describes one PVP event's schedule, entry requirements, notices and star rewards; PVPConfigs
 * holds an array of these and loads each one from a binary stream. Fields are read in alphabetical
 * order of their names. Integers, the item-bind flag and the two enums are always present, while
 * strings and arrays are each preceded by a presence flag. Unlike the Config classes here, this
 * loader reads no name.
 */
using System;
using System.IO;
using ProtoBuf;
using Math = System.Math;

namespace Metadata
{
	[Serializable]
	internal class PVPConfig : SerializableMetadata
	{
		public string start_time;
		public string end_time;
		public string day_mask;
		public string special_start_time;
		public string special_end_time;

		//#分钟;
		public int area_ready_time;

		//一场决斗最大参与人数
		public int max_player_num;


		public AREA_TYPE area_type;

		//性别
		public Gender gender_req;


		//需要该物品
		public int need_item;

		//需要物品数量
		public int need_item_num;

		//是否要求优先消耗绑定物品
		public bool is_item_bind;

		//活动即将开始的通知
		public string notice_prepare;

		//活动开始的通知
		public string notice_start;

		//活动结束的通知
		public string notice_end;

		//匹配对手等待时间【分钟】
		public int match_rival_time;

		//星星奖励
		public int star_base_reward;

		//连胜奖励
		public int star_win_streak_delta;
		public int[] notice_win_streak_index;
		public string[] notice_win_streak;
		public string pk_rule;

		public PVPConfig()
		{ }

		protected override void _Load(BinaryReader reader)
		{
			area_ready_time = reader.ReadInt32();
			// Enums arrive as member names and are parsed with Enum.Parse, which throws on a name
			// the enum does not define.
			area_type = (AREA_TYPE)System.Enum.Parse(typeof(AREA_TYPE), reader.ReadString());
			if (reader.ReadBoolean()) { day_mask = reader.ReadString(); }
			if (reader.ReadBoolean()) { end_time = reader.ReadString(); }
			gender_req = (Gender)System.Enum.Parse(typeof(Gender), reader.ReadString());
			// This Boolean is the value itself, not a presence flag.
			is_item_bind = reader.ReadBoolean();
			match_rival_time = reader.ReadInt32();
			max_player_num = reader.ReadInt32();
			need_item = reader.ReadInt32();
			need_item_num = reader.ReadInt32();
			if (reader.ReadBoolean()) { notice_end = reader.ReadString(); }
			if (reader.ReadBoolean()) { notice_prepare = reader.ReadString(); }
			if (reader.ReadBoolean()) { notice_start = reader.ReadString(); }
			if (reader.ReadBoolean())
			{
				notice_win_streak = new string[reader.ReadInt32()];
				for (int i_notice_win_streak = 0; i_notice_win_streak < notice_win_streak.Length; i_notice_win_streak++)
				{
					if (reader.ReadBoolean()) { notice_win_streak[i_notice_win_streak] = reader.ReadString(); }
				}
			}
			// notice_win_streak_index is read with its own count, so nothing here ties its length
			// to that of notice_win_streak.
			if (reader.ReadBoolean())
			{
				notice_win_streak_index = new int[reader.ReadInt32()];
				for (int i_notice_win_streak_index = 0; i_notice_win_streak_index < notice_win_streak_index.Length; i_notice_win_streak_index++)
				{
					notice_win_streak_index[i_notice_win_streak_index] = reader.ReadInt32();
				}
			}
			if (reader.ReadBoolean()) { pk_rule = reader.ReadString(); }
			if (reader.ReadBoolean()) { special_end_time = reader.ReadString(); }
			if (reader.ReadBoolean()) { special_start_time = reader.ReadString(); }
			star_base_reward = reader.ReadInt32();
			star_win_streak_delta = reader.ReadInt32();
			// start_time comes last because of the alphabetical ordering, and the time strings are
			// stored as text without being parsed during loading.
			if (reader.ReadBoolean()) { start_time = reader.ReadString(); }
		}
	}
}
