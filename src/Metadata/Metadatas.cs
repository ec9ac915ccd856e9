/*
 * Rebuilds configuration records from a binary stream, each through its own _Load or Load
 * override. Every loader reads fields in one fixed sequence: the field names in alphabetical
 * order, ignoring case, not the order they are declared in. The writer must therefore produce
 * exactly the same sequence. A presence Boolean comes before each string, array or nested record,
 * and each array also carries an Int32 count. Nested records are first built by
 * SerializeObjectFactory.Create from a type-name string, then their Load reads the bytes that
 * follow on the same reader. The reader's position is the only state the loaders share.
 */
using System;
using System.IO;

namespace Metadata
{
	/// <summary>
	/// Star-course settings, all of them filled by _Load. Each float is read without a presence
	/// flag, so it always takes four bytes in the stream. Each absent string or array costs only
	/// its one flag byte.
	/// </summary>
	[Serializable]
	class StarGameCourse : Config
	{
		public string[] scene_poseActionName_boy;
		public string[] scene_poseActionName_girl;
		public float vote_cameraMoveToNextPlayerTime;
		public float vote_waitWhenShowPoseEndTime;
		public float vote_cameraMoveToSeeAllTime;
		public float vote_voteTime;
		public float vote_showVoteResultTime;
		public string vote_winnerActionName_boy;
		public string vote_winnerActionName_girl;
		public string vote_noWinActionName_boy;
		public string vote_noWinActionName_girl;
		public string[] vote_poseActionName_boy;
		public string[] vote_poseActionName_girl;
		public string[] vote_waitDanceActionName_boy;
		public string[] vote_waitDanceActionName_girl;
		public int[] dance_glowRing_Particle_ShowComboCount;
		public string[] end_poseRank_boy;
		public string[] end_poseRank_girl;
		public string[] end_poseRank_lovers;
		public string[] end_poseShowLovers;
		public string end_winner_boy;
		public string end_winner_girl;
		public bool[] is_end_pose_clamp;
		public bool[] is_end_pose_clampLovers;
		/// <summary>
		/// Jagged table. Each row has its own presence flag and count, so a row may be null, and
		/// rows need not match the lengths of the rows in showtime_anim_prob.
		/// </summary>
		public string[][] showtime_anim_name;
		public float[][] showtime_anim_prob;
		public bool[] is_showtime_anim_limited;
		public float[] showtime_timeRange_lower;
		public float[] showtime_timeRange_upper;
		public string end_voteVinnerActionName_boy;
		public string end_voteVinnerActionName_girl;
		/// <summary>
		/// Nested record built by the factory. Each of its two strings has its own presence flag,
		/// so the shortest encoding is two false bytes, which leaves both fields null.
		/// </summary>
		[Serializable]
		public class LinkActions : SerializableMetadata
		{
			public string actoin;
			public string linkAction;
			protected override void _Load(global::System.IO.BinaryReader reader)
			{
				if (reader.ReadBoolean()) {
					actoin = reader.ReadString();
				}
				if (reader.ReadBoolean()) {
					linkAction = reader.ReadString();
				}
			}
		}
		/// <summary>
		/// Slots stay null wherever the stream marks an element absent.
		/// </summary>
		public global::Metadata.StarGameCourse.LinkActions[] linkActions;
		/// <summary>
		/// A false presence byte skips only that one field and leaves its current value as it was.
		/// On a freshly created object that value is null.
		/// </summary>
		protected override void _Load(global::System.IO.BinaryReader reader)
		{
			if (reader.ReadBoolean()) {
				// A count of zero gives an empty array, not null. A negative count makes the
				// allocation throw OverflowException.
				dance_glowRing_Particle_ShowComboCount = new int[reader.ReadInt32()];
				for (int i = 0; i < dance_glowRing_Particle_ShowComboCount.Length; ++i) {
					dance_glowRing_Particle_ShowComboCount[i] = reader.ReadInt32();
				}
			}
			if (reader.ReadBoolean()) {
				end_poseRank_boy = new string[reader.ReadInt32()];
				for (int i = 0; i < end_poseRank_boy.Length; ++i) {
					// Each string element has its own presence flag. For example, true, 2, true,
					// "a", false loads as { "a", null }.
					if (reader.ReadBoolean()) {
						end_poseRank_boy[i] = reader.ReadString();
					}
				}
			}
			if (reader.ReadBoolean()) {
				end_poseRank_girl = new string[reader.ReadInt32()];
				for (int i = 0; i < end_poseRank_girl.Length; ++i) {
					if (reader.ReadBoolean()) {
						end_poseRank_girl[i] = reader.ReadString();
					}
				}
			}
			if (reader.ReadBoolean()) {
				end_poseRank_lovers = new string[reader.ReadInt32()];
				for (int i = 0; i < end_poseRank_lovers.Length; ++i) {
					if (reader.ReadBoolean()) {
						end_poseRank_lovers[i] = reader.ReadString();
					}
				}
			}
			if (reader.ReadBoolean()) {
				end_poseShowLovers = new string[reader.ReadInt32()];
				for (int i = 0; i < end_poseShowLovers.Length; ++i) {
					if (reader.ReadBoolean()) {
						end_poseShowLovers[i] = reader.ReadString();
					}
				}
			}
			if (reader.ReadBoolean()) {
				end_voteVinnerActionName_boy = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				end_voteVinnerActionName_girl = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				end_winner_boy = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				end_winner_girl = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				is_end_pose_clamp = new bool[reader.ReadInt32()];
				for (int i = 0; i < is_end_pose_clamp.Length; ++i) {
					is_end_pose_clamp[i] = reader.ReadBoolean();
				}
			}
			if (reader.ReadBoolean()) {
				is_end_pose_clampLovers = new bool[reader.ReadInt32()];
				for (int i = 0; i < is_end_pose_clampLovers.Length; ++i) {
					is_end_pose_clampLovers[i] = reader.ReadBoolean();
				}
			}
			if (reader.ReadBoolean()) {
				is_showtime_anim_limited = new bool[reader.ReadInt32()];
				for (int i = 0; i < is_showtime_anim_limited.Length; ++i) {
					is_showtime_anim_limited[i] = reader.ReadBoolean();
				}
			}
			if (reader.ReadBoolean()) {
				// The element type is named in the stream. The cast throws InvalidCastException if
				// the factory returns something that is not a LinkActions. Load must run straight
				// after Create, because the element's bytes follow its type name directly.
				linkActions = new global::Metadata.StarGameCourse.LinkActions[reader.ReadInt32()];
				for (int i = 0; i < linkActions.Length; ++i) {
					if (reader.ReadBoolean()) {
						linkActions[i] = (global::Metadata.StarGameCourse.LinkActions)Metadata.SerializeObjectFactory.Create(reader.ReadString());
						linkActions[i].Load(reader);
					}
				}
			}
			if (reader.ReadBoolean()) {
				// name is not declared in this class, so it comes from Config. It is read at its
				// sorted position, between linkActions and scene_poseActionName_boy, rather than
				// first.
				name = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				scene_poseActionName_boy = new string[reader.ReadInt32()];
				for (int i = 0; i < scene_poseActionName_boy.Length; ++i) {
					if (reader.ReadBoolean()) {
						scene_poseActionName_boy[i] = reader.ReadString();
					}
				}
			}
			if (reader.ReadBoolean()) {
				scene_poseActionName_girl = new string[reader.ReadInt32()];
				for (int i = 0; i < scene_poseActionName_girl.Length; ++i) {
					if (reader.ReadBoolean()) {
						scene_poseActionName_girl[i] = reader.ReadString();
					}
				}
			}
			if (reader.ReadBoolean()) {
				// The outer count comes first, then a flag and a count for each row. For example,
				// true, 2, false, true, 1, true, "x" loads as { null, { "x" } }.
				showtime_anim_name = new string[reader.ReadInt32()][];
				for (int i = 0; i < showtime_anim_name.Length; ++i) {
					if (reader.ReadBoolean()) {
						showtime_anim_name[i] = new string[reader.ReadInt32()];
						for (int j = 0; j < showtime_anim_name[i].Length; ++j) {
							if (reader.ReadBoolean()) {
								showtime_anim_name[i][j] = reader.ReadString();
							}
						}
					}
				}
			}
			if (reader.ReadBoolean()) {
				showtime_anim_prob = new float[reader.ReadInt32()][];
				for (int i = 0; i < showtime_anim_prob.Length; ++i) {
					if (reader.ReadBoolean()) {
						// Float elements have no per-element flag, so a row of n values takes
						// exactly 4n bytes after its count.
						showtime_anim_prob[i] = new float[reader.ReadInt32()];
						for (int j = 0; j < showtime_anim_prob[i].Length; ++j) {
							showtime_anim_prob[i][j] = reader.ReadSingle();
						}
					}
				}
			}
			if (reader.ReadBoolean()) {
				showtime_timeRange_lower = new float[reader.ReadInt32()];
				for (int i = 0; i < showtime_timeRange_lower.Length; ++i) {
					showtime_timeRange_lower[i] = reader.ReadSingle();
				}
			}
			if (reader.ReadBoolean()) {
				showtime_timeRange_upper = new float[reader.ReadInt32()];
				for (int i = 0; i < showtime_timeRange_upper.Length; ++i) {
					showtime_timeRange_upper[i] = reader.ReadSingle();
				}
			}
			// These two floats are read unconditionally. Their fixed place between the showtime
			// arrays and the vote_noWin strings comes from name order.
			vote_cameraMoveToNextPlayerTime = reader.ReadSingle();
			vote_cameraMoveToSeeAllTime = reader.ReadSingle();
			if (reader.ReadBoolean()) {
				vote_noWinActionName_boy = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				vote_noWinActionName_girl = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				vote_poseActionName_boy = new string[reader.ReadInt32()];
				for (int i = 0; i < vote_poseActionName_boy.Length; ++i) {
					if (reader.ReadBoolean()) {
						vote_poseActionName_boy[i] = reader.ReadString();
					}
				}
			}
			if (reader.ReadBoolean()) {
				vote_poseActionName_girl = new string[reader.ReadInt32()];
				for (int i = 0; i < vote_poseActionName_girl.Length; ++i) {
					if (reader.ReadBoolean()) {
						vote_poseActionName_girl[i] = reader.ReadString();
					}
				}
			}
			// Here too name order sets the sequence: vote_showVoteResultTime is read before
			// vote_voteTime, the reverse of how they are declared.
			vote_showVoteResultTime = reader.ReadSingle();
			vote_voteTime = reader.ReadSingle();
			if (reader.ReadBoolean()) {
				vote_waitDanceActionName_boy = new string[reader.ReadInt32()];
				for (int i = 0; i < vote_waitDanceActionName_boy.Length; ++i) {
					if (reader.ReadBoolean()) {
						vote_waitDanceActionName_boy[i] = reader.ReadString();
					}
				}
			}
			if (reader.ReadBoolean()) {
				vote_waitDanceActionName_girl = new string[reader.ReadInt32()];
				for (int i = 0; i < vote_waitDanceActionName_girl.Length; ++i) {
					if (reader.ReadBoolean()) {
						vote_waitDanceActionName_girl[i] = reader.ReadString();
					}
				}
			}
			// The vote_wait fields are read before the vote_winner strings because "wa" sorts
			// before "wi".
			vote_waitWhenShowPoseEndTime = reader.ReadSingle();
			if (reader.ReadBoolean()) {
				vote_winnerActionName_boy = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				vote_winnerActionName_girl = reader.ReadString();
			}
		}
	}
	
	/// <summary>
	/// Holds the inherited name and a jagged string table. The table is loaded with the same
	/// per-row flag and count scheme as showtime_anim_name.
	/// </summary>
	[Serializable]
	class LoversModeAnimationConfig : Config
	{
		public string[][] restAnimations;
		protected override void _Load(global::System.IO.BinaryReader reader)
		{
			if (reader.ReadBoolean()) {
				name = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				restAnimations = new string[reader.ReadInt32()][];
				for (int i = 0; i < restAnimations.Length; ++i) {
					if (reader.ReadBoolean()) {
						restAnimations[i] = new string[reader.ReadInt32()];
						for (int j = 0; j < restAnimations[i].Length; ++j) {
							if (reader.ReadBoolean()) {
								restAnimations[i][j] = reader.ReadString();
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Text fragments plus three numeric fields: heartEmotionIndex, voteEachOtherColor and
	/// voteYouColor. These three are read without flags, four bytes each, in among the optional
	/// strings in name order.
	/// </summary>
	[Serializable]
	class OthersVoteYouConfig : Config
	{
		public int heartEmotionIndex;
		public string youAnd;
		public string voteEachOther;
		public uint voteEachOtherColor;
		public string voteYou;
		public uint voteYouColor;
		public string attention;
		public string beLover;
		public string separator1;
		public string separator2;
		public string separator3;
		protected override void _Load(global::System.IO.BinaryReader reader)
		{
			if (reader.ReadBoolean()) {
				attention = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				beLover = reader.ReadString();
			}
			// The inherited name is read after this int, because "heart" sorts before "name".
			heartEmotionIndex = reader.ReadInt32();
			if (reader.ReadBoolean()) {
				name = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				separator1 = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				separator2 = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				separator3 = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				voteEachOther = reader.ReadString();
			}
			// ReadUInt32 keeps the full 32-bit range, so the bytes FF FF FF FF load as 4294967295
			// rather than -1.
			voteEachOtherColor = reader.ReadUInt32();
			if (reader.ReadBoolean()) {
				voteYou = reader.ReadString();
			}
			voteYouColor = reader.ReadUInt32();
			if (reader.ReadBoolean()) {
				youAnd = reader.ReadString();
			}
		}
	}
	
	/// <summary>
	/// Each string and uint array is loaded with its own flag and count. Nothing ties the length of
	/// task_type_string to type_effect_color, or of task_status_string to status_effect_color.
	/// </summary>
	[Serializable]
	class TaskStringConfig : Config
	{
		public string[] task_type_string;
		public uint[] type_effect_color;
		public string[] task_status_string;
		public uint[] status_effect_color;
		public string[] task_oper_string;
		public string delete_task_hint;
		protected override void _Load(global::System.IO.BinaryReader reader)
		{
			if (reader.ReadBoolean()) {
				delete_task_hint = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				name = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				// uint elements are read bare after the count. For example, true, 2 followed by
				// two four-byte values gives a two-element array.
				status_effect_color = new uint[reader.ReadInt32()];
				for (int i = 0; i < status_effect_color.Length; ++i) {
					status_effect_color[i] = reader.ReadUInt32();
				}
			}
			if (reader.ReadBoolean()) {
				task_oper_string = new string[reader.ReadInt32()];
				for (int i = 0; i < task_oper_string.Length; ++i) {
					if (reader.ReadBoolean()) {
						task_oper_string[i] = reader.ReadString();
					}
				}
			}
			if (reader.ReadBoolean()) {
				task_status_string = new string[reader.ReadInt32()];
				for (int i = 0; i < task_status_string.Length; ++i) {
					if (reader.ReadBoolean()) {
						task_status_string[i] = reader.ReadString();
					}
				}
			}
			if (reader.ReadBoolean()) {
				task_type_string = new string[reader.ReadInt32()];
				for (int i = 0; i < task_type_string.Length; ++i) {
					if (reader.ReadBoolean()) {
						task_type_string[i] = reader.ReadString();
					}
				}
			}
			if (reader.ReadBoolean()) {
				type_effect_color = new uint[reader.ReadInt32()];
				for (int i = 0; i < type_effect_color.Length; ++i) {
					type_effect_color[i] = reader.ReadUInt32();
				}
			}
		}
	}
	
	#region ---------------TopicLottery---------------
	/// <summary>
	/// Lottery limits, rates and display strings. Seven int fields are read without flags, and
	/// peepCosts is its only array of nested records.
	/// </summary>
	[Serializable]
	public class TopicLotteryStringConfig : Config
	{
		/// <summary>
		/// Two ints and no flags, so after its type-name string each element is exactly eight
		/// bytes. cost is read before timeLimit, the reverse of how they are declared.
		/// </summary>
		[Serializable]
		public class PeepCost : SerializableMetadata
		{
			public int timeLimit;
			public int cost;
			protected override void _Load(global::System.IO.BinaryReader reader)
			{
				cost = reader.ReadInt32();
				timeLimit = reader.ReadInt32();
			}
		}
		
		public int minBetNum;
		public int maxBetNum;
		public int maxTotalBetNum;
		public int unitPrice;
		public int exchangeRate;
		public int winRate;
		public int lossRate;
		public global::Metadata.TopicLotteryStringConfig.PeepCost[] peepCosts;
		public string timeFormat;
		public string issueFormat;
		public string betNumText;
		public string betLimitHint;
		public string betLeftHint;
		public string betNumError;
		public string betConfirmHint;
		public string operTimeOutHint;
		public string cantPeepHint;
		public string peepCostHint;
		public string betSuccHint;
		public string onTopicBroadcastMsg;
		public string endTopicBroadcastMsg;
		public string curTopicText;
		public string lastTopicText;
		public string curTopicPeepProgText;
		public string curTopicPeepProgTime;
		public string topicPeepLimitTime;
		public string lastTopicResult;
		public string winner;
		public string rewardHint;
		public string myRewardHint;
		public string finishNotify1;
		public string finishNotify2;
		public string closeHint;
		public string exchangeError;
		public string exchangeConfirm;
		public string exchangeSucc;
		protected override void _Load(global::System.IO.BinaryReader reader)
		{
			if (reader.ReadBoolean()) {
				betConfirmHint = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				betLeftHint = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				betLimitHint = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				betNumError = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				betNumText = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				betSuccHint = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				cantPeepHint = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				closeHint = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				curTopicPeepProgText = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				curTopicPeepProgTime = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				curTopicText = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				endTopicBroadcastMsg = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				exchangeConfirm = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				exchangeError = reader.ReadString();
			}
			// exchangeRate is read among the exchange strings because its place is set by name.
			// Moving it would shift every field read after it.
			exchangeRate = reader.ReadInt32();
			if (reader.ReadBoolean()) {
				exchangeSucc = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				finishNotify1 = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				finishNotify2 = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				issueFormat = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				lastTopicResult = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				lastTopicText = reader.ReadString();
			}
			// Four ints back to back in name order. The value for minBetNum is the fourth of them,
			// after maxTotalBetNum, not the first.
			lossRate = reader.ReadInt32();
			maxBetNum = reader.ReadInt32();
			maxTotalBetNum = reader.ReadInt32();
			minBetNum = reader.ReadInt32();
			if (reader.ReadBoolean()) {
				myRewardHint = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				name = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				onTopicBroadcastMsg = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				operTimeOutHint = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				peepCostHint = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				// An element stays null when its own flag is false. Otherwise the factory builds
				// it from its type name, and Load then reads its cost and timeLimit.
				peepCosts = new global::Metadata.TopicLotteryStringConfig.PeepCost[reader.ReadInt32()];
				for (int i = 0; i < peepCosts.Length; ++i) {
					if (reader.ReadBoolean()) {
						peepCosts[i] = (global::Metadata.TopicLotteryStringConfig.PeepCost)Metadata.SerializeObjectFactory.Create(reader.ReadString());
						peepCosts[i].Load(reader);
					}
				}
			}
			if (reader.ReadBoolean()) {
				rewardHint = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				timeFormat = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				topicPeepLimitTime = reader.ReadString();
			}
			unitPrice = reader.ReadInt32();
			if (reader.ReadBoolean()) {
				winner = reader.ReadString();
			}
			// winRate is the last value this loader reads. Any bytes after it belong to whatever
			// the caller reads next from the same reader.
			winRate = reader.ReadInt32();
		}
	}
	
	/// <summary>
	/// One lottery issue. The issue int is read unconditionally first, then three optional strings
	/// in name order.
	/// </summary>
	[Serializable]
	public class TopicLotterySerials : SerializableMetadata
	{
		public int issue;
		public string title;
		public string oppoIdea;
		public string propIdea;
		protected override void _Load(global::System.IO.BinaryReader reader)
		{
			issue = reader.ReadInt32();
			if (reader.ReadBoolean()) {
				oppoIdea = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				propIdea = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				title = reader.ReadString();
			}
		}
	}
	
	/// <summary>
	/// Five ints and no flags, so each record is 20 bytes after its type name. femalItemId is read
	/// before maleItemId because the stream follows name order.
	/// </summary>
	[Serializable]
	public class TopicLotteryPrice : SerializableMetadata
	{
		public int exchangeId;
		public int maleItemId;
		public int femalItemId;
		public int needPoint;
		public int timeType;
		protected override void _Load(global::System.IO.BinaryReader reader)
		{
			exchangeId = reader.ReadInt32();
			femalItemId = reader.ReadInt32();
			maleItemId = reader.ReadInt32();
			needPoint = reader.ReadInt32();
			timeType = reader.ReadInt32();
		}
	}
	
	/// <summary>
	/// Holds the inherited name, an open switch, a Rules string, and two arrays of records built by
	/// the factory. In the stream, prices comes before Rules and Rules before serials.
	/// </summary>
	[Serializable]
	public class TopicLotteryConfig : Config
	{
		public bool open;
		public string Rules;
		public global::Metadata.TopicLotterySerials[] serials;
		public global::Metadata.TopicLotteryPrice[] prices;
		protected override void _Load(global::System.IO.BinaryReader reader)
		{
			if (reader.ReadBoolean()) {
				name = reader.ReadString();
			}
			// This Boolean is the field's own value, not a presence flag, so no further bytes
			// follow it for open.
			open = reader.ReadBoolean();
			if (reader.ReadBoolean()) {
				prices = new global::Metadata.TopicLotteryPrice[reader.ReadInt32()];
				for (int i = 0; i < prices.Length; ++i) {
					if (reader.ReadBoolean()) {
						// Array slots whose flag is false stay null. Each present element is
						// loaded in full before the next element's flag is read.
						prices[i] = (global::Metadata.TopicLotteryPrice)Metadata.SerializeObjectFactory.Create(reader.ReadString());
						prices[i].Load(reader);
					}
				}
			}
			if (reader.ReadBoolean()) {
				Rules = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				serials = new global::Metadata.TopicLotterySerials[reader.ReadInt32()];
				for (int i = 0; i < serials.Length; ++i) {
					if (reader.ReadBoolean()) {
						serials[i] = (global::Metadata.TopicLotterySerials)Metadata.SerializeObjectFactory.Create(reader.ReadString());
						serials[i].Load(reader);
					}
				}
			}
		}
	}
	#endregion

	#region ---------------Tutorial---------------
	/// <summary>
	/// A value-type record loaded through ISerializableMetadataLoadable. Its Load reads ten
	/// fixed-size fields, 40 bytes in all, with no presence flags, and leaves octectData as it was.
	/// </summary>
	[Serializable]
	struct EquipInfo : ISerializableMetadataLoadable
	{
		public int id;
		public uint color1;
		public uint color2;
		public uint color3;
		public int texture1;
		public int texture2;
		public int texture3;
		public float brightness1;
		public float brightness2;
		public float brightness3;
		public LANRAREL.Common.Octets octectData;
		/// <summary>
		/// Reads the three brightness floats first, then the colours, id and textures, all in name
		/// order.
		/// </summary>
		public void Load(global::System.IO.BinaryReader reader)
		{
			brightness1 = reader.ReadSingle();
			brightness2 = reader.ReadSingle();
			brightness3 = reader.ReadSingle();
			color1 = reader.ReadUInt32();
			color2 = reader.ReadUInt32();
			color3 = reader.ReadUInt32();
			id = reader.ReadInt32();
			texture1 = reader.ReadInt32();
			texture2 = reader.ReadInt32();
			texture3 = reader.ReadInt32();
		}
	}

	[Serializable]
	public class StarTutorialSection : SerializableMetadata
	{
		/// <summary>
		/// Starts at -1, but _Load always overwrites it, so -1 remains only on instances that were
		/// never loaded.
		/// </summary>
		public int tutorial_status = -1;
		public bool pause_dance;
		public bool show_pose_hint;
		public bool retain_previous_layout;
		public float duration;
		public string[] welcome_words;
		public string[] npc_words;
		public string hint_title;
		public string hint_content;
		public int section_start_beatpos;
		/// <summary>
		/// Mixes fixed and optional fields. duration, the three Booleans, section_start_beatpos and
		/// tutorial_status are read bare. The strings and the string arrays each carry presence
		/// flags.
		/// </summary>
		protected override void _Load(global::System.IO.BinaryReader reader)
		{
			duration = reader.ReadSingle();
			if (reader.ReadBoolean()) {
				hint_content = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				hint_title = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				npc_words = new string[reader.ReadInt32()];
				for (int i = 0; i < npc_words.Length; ++i) {
					if (reader.ReadBoolean()) {
						npc_words[i] = reader.ReadString();
					}
				}
			}
			// These Booleans hold values, one byte each with no flag. The int
			// section_start_beatpos between them takes four bytes.
			pause_dance = reader.ReadBoolean();
			retain_previous_layout = reader.ReadBoolean();
			section_start_beatpos = reader.ReadInt32();
			show_pose_hint = reader.ReadBoolean();
			tutorial_status = reader.ReadInt32();
			if (reader.ReadBoolean()) {
				welcome_words = new string[reader.ReadInt32()];
				for (int i = 0; i < welcome_words.Length; ++i) {
					if (reader.ReadBoolean()) {
						welcome_words[i] = reader.ReadString();
					}
				}
			}
		}
	}

	/// <summary>
	/// Inherited name plus three ints read bare in name order. That puts
	/// star_normal_active_subchapter_max ahead of star_normal_active_subchapter_min in the stream.
	/// </summary>
	[Serializable]
	class TutorialConditionConfig : Config
	{
		public string star_normal_start_words;
		public int star_normal_active_level;
		public int star_normal_active_subchapter_min;
		public int star_normal_active_subchapter_max;
		protected override void _Load(global::System.IO.BinaryReader reader)
		{
			if (reader.ReadBoolean()) {
				name = reader.ReadString();
			}
			star_normal_active_level = reader.ReadInt32();
			star_normal_active_subchapter_max = reader.ReadInt32();
			star_normal_active_subchapter_min = reader.ReadInt32();
			if (reader.ReadBoolean()) {
				star_normal_start_words = reader.ReadString();
			}
		}
	}

	/// <summary>
	/// Combines several encodings in one loader. Int arrays have no per-element flags while string
	/// arrays do. It also reads a factory-built struct array, a single FaceParamConfig, an enum
	/// parsed from text, and an array of StarTutorialSection records.
	/// </summary>
	[Serializable]
	class TutorialConfig : Config
	{
		public int musicId;
		public int sceneId;
		public string npcName;
		public Gender npcGender;
		public global::Metadata.EquipInfo[] equips;
		public FaceParamConfig faceParam;
		public string maleLeisureAction;
		public string femaleLeisureAction;
		public int leisureBeatLength;
		public string backMusicPath;
		public string danceMusicPath;
		public string onceNoteHint;
		public string longNoteHint;
		public string slipNoteHint;
		public string twiceNoteHint;
		public string[] welcomeWords;
		public string[] endWords;
		public string[] npcSpeakings;
		public global::Metadata.StarTutorialSection[] sections;
		public int[] poseSection;
		public int[] onceSection;
		public int[] onceSectionMiss;
		public int[] twiceSection;
		public int[] twiceSectionMiss;
		public int[] longSection;
		public int[] longSectionMiss;
		public int[] slipSection;
		public int[] slipSectionMiss;
		public int[] allSection;
		/// <summary>
		/// Int arrays carry a presence flag and a count but no per-element flag. A present array of
		/// n entries therefore takes 1 + 4 + 4n bytes, so three entries take 17.
		/// </summary>
		protected override void _Load(global::System.IO.BinaryReader reader)
		{
			if (reader.ReadBoolean()) {
				allSection = new int[reader.ReadInt32()];
				for (int i = 0; i < allSection.Length; ++i) {
					allSection[i] = reader.ReadInt32();
				}
			}
			if (reader.ReadBoolean()) {
				backMusicPath = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				danceMusicPath = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				endWords = new string[reader.ReadInt32()];
				for (int i = 0; i < endWords.Length; ++i) {
					if (reader.ReadBoolean()) {
						endWords[i] = reader.ReadString();
					}
				}
			}
			if (reader.ReadBoolean()) {
				// Elements here have no presence flag, and each is a type-name string followed by
				// its 40 bytes. The cast unboxes the factory's result. Load is called on the array
				// slot itself, so the values land in the array rather than in a copy.
				equips = new global::Metadata.EquipInfo[reader.ReadInt32()];
				for (int i = 0; i < equips.Length; ++i) {
					equips[i] = (global::Metadata.EquipInfo)Metadata.SerializeObjectFactory.Create(reader.ReadString());
					equips[i].Load(reader);
				}
			}
			if (reader.ReadBoolean()) {
				// One presence flag, then a type name. When the flag is false, faceParam stays
				// null.
				faceParam = (FaceParamConfig)Metadata.SerializeObjectFactory.Create(reader.ReadString());
				faceParam.Load(reader);
			}
			if (reader.ReadBoolean()) {
				femaleLeisureAction = reader.ReadString();
			}
			leisureBeatLength = reader.ReadInt32();
			if (reader.ReadBoolean()) {
				longNoteHint = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				longSection = new int[reader.ReadInt32()];
				for (int i = 0; i < longSection.Length; ++i) {
					longSection[i] = reader.ReadInt32();
				}
			}
			if (reader.ReadBoolean()) {
				longSectionMiss = new int[reader.ReadInt32()];
				for (int i = 0; i < longSectionMiss.Length; ++i) {
					longSectionMiss[i] = reader.ReadInt32();
				}
			}
			if (reader.ReadBoolean()) {
				maleLeisureAction = reader.ReadString();
			}
			musicId = reader.ReadInt32();
			if (reader.ReadBoolean()) {
				name = reader.ReadString();
			}
			// This field has no presence flag: a string is always read. Enum.Parse matches names
			// case-sensitively and throws ArgumentException if the text is neither a Gender member
			// name nor a number.
			npcGender = (Gender)System.Enum.Parse(typeof(Gender), reader.ReadString());
			if (reader.ReadBoolean()) {
				npcName = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				npcSpeakings = new string[reader.ReadInt32()];
				for (int i = 0; i < npcSpeakings.Length; ++i) {
					if (reader.ReadBoolean()) {
						npcSpeakings[i] = reader.ReadString();
					}
				}
			}
			if (reader.ReadBoolean()) {
				onceNoteHint = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				onceSection = new int[reader.ReadInt32()];
				for (int i = 0; i < onceSection.Length; ++i) {
					onceSection[i] = reader.ReadInt32();
				}
			}
			if (reader.ReadBoolean()) {
				onceSectionMiss = new int[reader.ReadInt32()];
				for (int i = 0; i < onceSectionMiss.Length; ++i) {
					onceSectionMiss[i] = reader.ReadInt32();
				}
			}
			if (reader.ReadBoolean()) {
				poseSection = new int[reader.ReadInt32()];
				for (int i = 0; i < poseSection.Length; ++i) {
					poseSection[i] = reader.ReadInt32();
				}
			}
			// sceneId is read bare, between poseSection and sections, in keeping with name order.
			sceneId = reader.ReadInt32();
			if (reader.ReadBoolean()) {
				sections = new global::Metadata.StarTutorialSection[reader.ReadInt32()];
				for (int i = 0; i < sections.Length; ++i) {
					if (reader.ReadBoolean()) {
						// An element stays null when its flag is false. Each present element is
						// built by the factory and loaded before the next element's flag is read.
						sections[i] = (global::Metadata.StarTutorialSection)Metadata.SerializeObjectFactory.Create(reader.ReadString());
						sections[i].Load(reader);
					}
				}
			}
			if (reader.ReadBoolean()) {
				slipNoteHint = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				slipSection = new int[reader.ReadInt32()];
				for (int i = 0; i < slipSection.Length; ++i) {
					slipSection[i] = reader.ReadInt32();
				}
			}
			if (reader.ReadBoolean()) {
				slipSectionMiss = new int[reader.ReadInt32()];
				for (int i = 0; i < slipSectionMiss.Length; ++i) {
					slipSectionMiss[i] = reader.ReadInt32();
				}
			}
			if (reader.ReadBoolean()) {
				twiceNoteHint = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				twiceSection = new int[reader.ReadInt32()];
				for (int i = 0; i < twiceSection.Length; ++i) {
					twiceSection[i] = reader.ReadInt32();
				}
			}
			if (reader.ReadBoolean()) {
				twiceSectionMiss = new int[reader.ReadInt32()];
				for (int i = 0; i < twiceSectionMiss.Length; ++i) {
					twiceSectionMiss[i] = reader.ReadInt32();
				}
			}
			// welcomeWords sorts last, so this is the final read of the loader. Any new field
			// whose name sorts after it would go here.
			if (reader.ReadBoolean()) {
				welcomeWords = new string[reader.ReadInt32()];
				for (int i = 0; i < welcomeWords.Length; ++i) {
					if (reader.ReadBoolean()) {
						welcomeWords[i] = reader.ReadString();
					}
				}
			}
		}
	}
	#endregion
}
