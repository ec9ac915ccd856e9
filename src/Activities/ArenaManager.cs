/*
 * Keeps the local player's arena state. At construction it turns the arena, star-set and star
 * templates into ArenaGroup, ArenaStarSet and ArenaStar objects indexed by id, and server notices
 * and replies then update their scores, grades, ranks and chosen music. An arena id passed to the
 * lookups is used as a star-set id, and the set's CurrentStarId picks which star answers for it.
 * Progress holds the round in play for the arena named by Progress.ArenaId, which SwitchArena
 * sets; notices for other arenas only touch their stars. Changes go out through events, which
 * Raise holds back while IsLoading is set during the full replay in OnArenaInfoAll.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DanceGame;
using Gameplay;
using App.Layout;

// 星城演武管理
namespace Activities
{
	public partial class ArenaManager
	{
		/// <summary>
		/// Raised by OnTopTableReply with the table id of the stored reply.
		/// </summary>
		public Action<int> TopTableChanged;
		/// <summary>
		/// Latest top-table reply; RequestTopTable answers from it instead of sending again when
		/// the table id and range match.
		/// </summary>
		public LANRAREL.TopTableGet_Re LastTopTableReply;
		/// <summary>
		/// Every star of every loaded template by star id, including stars left out of all set
		/// lists because their updatetime failed to parse.
		/// </summary>
		private Dictionary<int, ArenaStar> starsById = new Dictionary<int, ArenaStar> ();
		/// <summary>
		/// Star sets by template id; FindCurrentStar and the other arena lookups go through this
		/// map first.
		/// </summary>
		private Dictionary<int, ArenaStarSet> starSetsById = new Dictionary<int, ArenaStarSet> ();
		/// <summary>
		/// Set by LoadTemplates to the last arena template it walks, so with several templates only
		/// that one feeds the id enumerators, GetArenaTemplate and ResetState.
		/// </summary>
		private ArenaGroup currentGroup;
		private ArenaProgress progress = new ArenaProgress ();
		private int currentArenaId = 0;
		/// <summary>
		/// Divisor of the total percent; replaced by the number of loaded sets once any star is
		/// loaded. With 9 sets a star at full points adds 100/9, which truncates to 11.
		/// </summary>
		private int starSetCount = 9;
		/// <summary>
		/// Sum of the stars' best scores, kept by UpdateStarScore.
		/// </summary>
		private long totalScore = 0L;
		private int totalPercent = 0;
		/// <summary>
		/// -1 after ResetState until a notice or OnArenaInfoAll fills it in.
		/// </summary>
		private int notDrawRewardCount = 0;
		private static ArenaManager instance;
		public delegate void StarIdHandler (int p0);
		public delegate void StarItemHandler (int p0, object p1);
		public event StarIdHandler StarFinished;
		public event StarIdHandler RankUpdated;
		public event StarIdHandler MusicUpdated;
		public event StarIdHandler RoundFinished;
		public event StarIdHandler GradeChanged;
		public event StarIdHandler ScoreChanged;
		public event StarItemHandler StarRewardGranted;
		private bool isSyncing = false;
		private bool isLoading = false;
		/// <summary>
		/// Both overloads skip the call while loading, so a bulk replay fires no per-star events.
		/// </summary>
		private void Raise (StarIdHandler handler, int id)
		{
			if (handler != null && !this.IsLoading)
			handler (id);
		}
		private void Raise (StarItemHandler handler, int id, object item)
		{
			if (handler != null && !this.IsLoading)
			handler (id, item);
		}
		/// <summary>
		/// Private, so instances come only from GetInstance or EnsureInstance, and the templates
		/// are read once per instance.
		/// </summary>
		private ArenaManager ()
		{
			LoadTemplates ();
		}
		public int NotDrawRewardCount {
			get {
				return this.notDrawRewardCount;
			}
		}
		public ArenaProgress Progress {
			get {
				return this.progress;
			}
		}
		/// <summary>
		/// Creates the single instance on the first call and returns it on later calls.
		/// </summary>
		public static ArenaManager GetInstance ()
		{
			if (ArenaManager.instance == null) {
				ArenaManager.instance = new ArenaManager ();
			}
			return ArenaManager.instance;
		}
		public int CurrentArenaId {
			get {
				return this.currentArenaId;
			}
			set {
				if (this.currentArenaId != value) {
					this.currentArenaId = value;
				}
			}
		}
		public bool IsSyncing {
			get {
				return this.isSyncing;
			}
			set {
				this.isSyncing = value;
			}
		}
		public bool IsLoading {
			get {
				return this.isLoading;
			}
			set {
				this.isLoading = value;
			}
		}
		/// <summary>
		/// Same creation as GetInstance, without returning the instance.
		/// </summary>
		public static void EnsureInstance ()
		{
			if (ArenaManager.instance != null) {
				return;
			}
			ArenaManager.instance = new ArenaManager ();
		}
		/// <summary>
		/// Listens to the server's arena notices; called when the game (re)starts.
		/// </summary>
		public void RegisterHandlers ()
		{
			const string owner = "ArenaManager";
			// Each handler below casts the command to its notice type, passes it on and returns
			// true.
			MessageBus.Register (owner, LANRAREL.ArenaFinishNotify.COMMAND_TYPE, 3000, new MessageBus.CommandHandler (this.OnArenaFinishNotify));
			MessageBus.Register (owner, LANRAREL.ArenaResultNotify.COMMAND_TYPE, 3000, new MessageBus.CommandHandler (this.OnArenaResultNotify));
			MessageBus.Register (owner, LANRAREL.ArenaInfoAllNotify.COMMAND_TYPE, 3000, new MessageBus.CommandHandler (this.OnArenaInfoAllNotify));
			MessageBus.Register (owner, LANRAREL.ArenaCurrentNotify.COMMAND_TYPE, 3000, new MessageBus.CommandHandler (this.OnArenaCurrentNotify));
			MessageBus.Register (owner, LANRAREL.ArenaFailNotify.COMMAND_TYPE, 3000, new MessageBus.CommandHandler (this.OnArenaFailNotify));
		}
		private bool OnArenaFinishNotify (LANRAREL.Command command)
		{
			this.OnArenaFinish ((LANRAREL.ArenaFinishNotify)command);
			return true;
		}
		private bool OnArenaResultNotify (LANRAREL.Command command)
		{
			this.OnArenaResult ((LANRAREL.ArenaResultNotify)command);
			return true;
		}
		private bool OnArenaInfoAllNotify (LANRAREL.Command command)
		{
			this.OnArenaInfoAll ((LANRAREL.ArenaInfoAllNotify)command);
			return true;
		}
		private bool OnArenaCurrentNotify (LANRAREL.Command command)
		{
			// A current-arena notice starts a new round through SwitchArena, which resets
			// Progress.
			this.SwitchArena (((LANRAREL.ArenaCurrentNotify)command).arenaid);
			return true;
		}
		private bool OnArenaFailNotify (LANRAREL.Command command)
		{
			this.OnArenaFail (((LANRAREL.ArenaFailNotify)command).arenaid);
			return true;
		}
		/// <summary>
		/// Sets the arena before sending the room-create request so the request carries it. It then
		/// sets the play phase and, when the arena resolves to a star, that star's game mode.
		/// </summary>
		public void EnterArena (int arenaId, int roomParam, HallKind hallKind)
		{
			this.CurrentArenaId = arenaId;
			this.IsSyncing = true;
			RequestSender.SendRoomCreate (string.Empty, string.Empty, roomParam, (int)hallKind, this.CurrentArenaId, RoomMode.f);
			RoomState.GetInstance ().SetPlayPhase (RoomMode.f);
			Metadata.StarTemplate template = this.GetStarTemplate (arenaId);
			if (template != null) {
				RoomState.GetInstance ().SetGameMode (template.game_mode);
			}
		}
		/// <summary>
		/// Takes a star id, not an arena id, and returns the id of the set that owns the star, or
		/// -1 for an unknown star.
		/// </summary>
		public int GetStarSetId (int starId)
		{
			ArenaStar star = this.FindStarById (starId);
			if (star != null) {
				return star.StarSet.Template.id;
			}
			return -1;
		}
		/// <summary>
		/// A star's own hallType wins when above zero; otherwise the set's is used. HallKind.b is
		/// returned when no current star is found.
		/// </summary>
		public HallKind GetHallType (int arenaId)
		{
			ArenaStar star = this.FindCurrentStar (arenaId);
			if (star != null) {
				if (star.Template.hallType > 0) {
					return (HallKind)star.Template.hallType;
				}
				return (HallKind)star.StarSet.Template.hallType;
			}
			return HallKind.b;
		}
		/// <summary>
		/// Does nothing unless the current world is the wait room.
		/// </summary>
		public void OpenWaitRoom (int arenaId)
		{
			if (WorldBase.Current ().WorldType () == Metadata.WorldType.WaitRoom) {
				this.CurrentArenaId = arenaId;
				this.IsSyncing = true;
				RequestSender.SendSelectStar (this.CurrentArenaId, true);
			}
		}
		/// <summary>
		/// Records one arena result on the set's current star. Score and best only rise,
		/// ScoreChanged fires when the score rose, and RankUpdated fires for every result that
		/// finds a star. Unknown arenas are ignored.
		/// </summary>
		public void ApplyArenaResult (LANRAREL.Rpcdata.Arena arena)
		{
			ArenaStar star = this.FindCurrentStar (arena.arenaid);
			if (star != null) {
				this.UpdateStarScore (star, arena.score, true);
				this.UpdateStarBest (star, arena.grade);
				this.Raise (this.RankUpdated, arena.arenaid);
			}
		}
		/// <summary>
		/// Switches a set to the star that plays the given music. A template found here means the
		/// set exists, since GetStarTemplate goes through the same set map. Nothing happens when
		/// the current star already has that music.
		/// </summary>
		public void ApplyArenaMusic (LANRAREL.Rpcdata.ArenaMusic music)
		{
			Metadata.StarTemplate template = this.GetStarTemplate (music.arenaid);
			if (template != null && template.musicId != music.musicid) {
				ArenaStarSet starSet = this.FindStarSet (music.arenaid);
				// The current active stars go to OldStars first, so the later search of OldStars
				// can also bring back a star that was active before. Example: active star A plays
				// music 10 and new star B plays 20; a notice for music 20 moves A to OldStars and
				// makes B current.
				starSet.OldStars.AddRange (starSet.ActiveStars);
				starSet.ActiveStars.Clear ();
				starSet.CurrentStarId = -1;
				using (List<ArenaStar>.Enumerator enumerator = starSet.NewStars.GetEnumerator ()) {
					while (enumerator.MoveNext ()) {
						ArenaStar current = enumerator.Current;
						if (current.Template.musicId == music.musicid) {
							current.IsActive = true;
							starSet.ActiveStars.Add (current);
							// Break follows the removal at once, because a List enumerator throws
							// if it moves on after its list changed.
							starSet.NewStars.Remove (current);
							starSet.CurrentStarId = current.Template.id;
							DebugLog.Log ("*******Update ArenaMusic: switch {0} to {1}.******* ", new object[] {
							template.musicId,
							music.musicid
						});
							break;
						}
					}
				}
				// An old star is brought back only when no new star matched.
				if (starSet.CurrentStarId < 0) {
					using (List<ArenaStar>.Enumerator enumerator2 = starSet.OldStars.GetEnumerator ()) {
						while (enumerator2.MoveNext ()) {
							ArenaStar current2 = enumerator2.Current;
							if (current2.Template.musicId == music.musicid) {
								current2.IsOld = false;
								current2.IsActive = true;
								starSet.ActiveStars.Add (current2);
								starSet.OldStars.Remove (current2);
								starSet.CurrentStarId = current2.Template.id;
								DebugLog.Log ("*******Update ArenaMusic: switch {0} to {1}.******* ", new object[] {
								template.musicId,
								music.musicid
							});
								break;
							}
						}
					}
				}
				// CurrentStarId stays -1 here, so the set's current-star lookups return null until
				// a later music notice matches.
				if (starSet.CurrentStarId < 0) {
					DebugLog.LogError ("****Update ArenaMusic Failed!****", new object[0]);
				}
				// Raised even when no star matched.
				this.Raise (this.MusicUpdated, music.arenaid);
			}
		}
		/// <summary>
		/// Keeps only the best score, so a lower or equal score changes nothing. The totals
		/// subtract the star's old share and add the new one, so they stay sums over stars.
		/// Example: fullpoint 1000, 9 sets, score from 450 to 900: the total percent loses
		/// 450*100/9000 = 5 and gains 10, and the star's Percent becomes 90. Integer division
		/// truncates each share.
		/// </summary>
		internal void UpdateStarScore (ArenaStar star, int score, bool notify)
		{
			if (score > star.Score) {
				this.totalScore -= star.Score;
				this.totalScore += score;
				// With a zero fullpoint the percent values stay as they are, but the score still
				// changes.
				if (star.Template.fullpoint > 0) {
					this.totalPercent -= star.Score * 100 / (star.Template.fullpoint * this.starSetCount);
					this.totalPercent += score * 100 / (star.Template.fullpoint * this.starSetCount);
					star.Percent = score * 100 / star.Template.fullpoint;
				}
				star.Score = score;
				if (notify) {
					this.Raise (this.ScoreChanged, star.Template.id);
				}
			}
		}
		/// <summary>
		/// Best only rises.
		/// </summary>
		internal void UpdateStarBest (ArenaStar star, int best)
		{
			if (best <= star.Best) {
				return;
			}
			star.Best = best;
		}

		/// <summary>
		/// Copies the current star's data into record fields whose names do not match it: score
		/// gets the difficulty level, rank the best grade, goodCount the rank, missCount the best
		/// score, isFavorite whether the star is active, and maxCombo the energy needed. Readers of
		/// the record must use this mapping. A record whose id finds no star is left unchanged.
		/// </summary>
		public void FillStarInfo (PlayRecord record)
		{
			if (record == null) {
				return;
			}
			ArenaStar star = this.FindCurrentStar (record.Id);
			if (star != null) {
				// Music fields are filled only when the template id resolves to a MusicTemplate.
				Metadata.MusicTemplate music = Metadata.Template.GetValue (star.Template.musicId) as Metadata.MusicTemplate;
				if (music != null) {
					record.score = music.difficultyLev;
					record.description = music.artist;
					record.sourcePath = music.musicName;
					record.rating = (int)music.bpm;
					record.tag = music.icon;
				}
				record.mode = star.Template.game_mode;
				record.rank = star.Best;
				record.isFavorite = star.IsActive;
				record.Title = star.Template.name;
				record.goodCount = star.Rank;
				record.missCount = star.Score;
				record.Artist = this.GetStarcraftName (record.Id);
				record.maxCombo = star.Template.energyNeeded;
			}
		}
		public void ApplyArenaRanks (int arenaId, LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.GArenaRank> ranks)
		{
			bool found = false;
			// Only the arena that matches Progress.ArenaId collects the full rank list. Ranks are
			// appended, so they pile up until ResetProgress clears them.
			bool isCurrent = this.Progress.ArenaId == arenaId;
			ArenaStar star = this.FindCurrentStar (arenaId);
			if (star != null) {
				foreach (LANRAREL.Rpcdata.GArenaRank current in ranks) {
					// The rank entry of the local player sets the star's rank, and it sets
					// Progress.Rank too when this is the current arena.
					if (current.roleid == LocalPlayer.GetInstance ().GetId ()) {
						star.Rank = current.rank;
						if (isCurrent) {
							this.Progress.Rank = current.rank;
						}
						found = true;
					}
					if (isCurrent) {
						this.Progress.Ranks.Add (current);
					}
				}
			}
			// RankUpdated is raised here only when the local player's entry was among the ranks.
			if (found) {
				this.Raise (this.RankUpdated, arenaId);
			}
		}
		public void OnArenaChampions (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.ArenaChampion> champions)
		{
		}
		/// <summary>
		/// Ignored entirely when the room kind is PlayerRole.a. Since ApplyArenaRanks may already
		/// have raised RankUpdated, listeners can get it twice for one notice.
		/// </summary>
		public void OnArenaFinishRank (LANRAREL.ArenaFinishRankNotify notify)
		{
			if (RoomState.GetInstance ().GetRoomKind () == PlayerRole.a) {
				return;
			}
			this.ApplyArenaRanks (notify.arenaid, notify.ranks);
			// Ranks and challenge roles are kept only for the arena in play; like the ranks,
			// challenge roles are appended until ResetProgress.
			if (notify.arenaid == this.Progress.ArenaId) {
				this.Progress.IsRankLoaded = true;
				foreach (LANRAREL.Rpcdata.RoleIdAndName roleidAndName in notify.challenge_roles) {
					this.Progress.ChallengeRoles.Add (roleidAndName);
				}
			}
			this.Raise (this.RoundFinished, notify.arenaid);
			this.Raise (this.RankUpdated, notify.arenaid);
		}
		/// <summary>
		/// Handles the end of a round. Progress takes the outcome only for the arena in play, while
		/// the star's best values and last score are updated unless the room kind is PlayerRole.a.
		/// StarFinished fires either way, and StarRewardGranted, carrying the item id as object,
		/// fires only outside PlayerRole.a rooms. An unknown star is logged and skipped with no
		/// event.
		/// </summary>
		public void OnArenaFinish (LANRAREL.ArenaFinishNotify notify)
		{
			int starId = notify.arena.arenaid;
			int score = notify.arena.score;
			int grade = notify.arena.grade;
			ArenaStar star = this.FindCurrentStar (starId);
			if (star == null) {
				Debug.LogError ("OnFinishStar Error: star " + starId + " info not found!");
				return;
			}
			if (starId == this.Progress.ArenaId) {
				this.Progress.IsFinished = true;
				this.Progress.Grade = grade;
				this.Progress.Score = score;
				this.Progress.Exp = notify.exp;
				this.Progress.Money = notify.money;
				this.Progress.AwardItemId = notify.itemid;
				this.Progress.AwardItemCount = notify.itemnum;
				// Duration is cleared on finish.
				this.Progress.Duration = 0;
			}
			if (RoomState.GetInstance ().GetRoomKind () != PlayerRole.a) {
				this.ApplyArenaResult (notify.arena);
				if (star != null) {
					star.LastScore = score;
				}
			}
			this.Raise (this.StarFinished, starId);
			if (RoomState.GetInstance ().GetRoomKind () != PlayerRole.a) {
				this.Raise (this.StarRewardGranted, starId, notify.itemid);
			}
		}
		/// <summary>
		/// Applies only to the local player's result. The per-condition scores are rebuilt from
		/// scratch and keyed by condition id; a result value of 1 means the condition passed, and a
		/// repeated condition id keeps the later entry. The loop is bounded by results, so
		/// conditions and scores need at least as many entries.
		/// </summary>
		public void OnArenaResult (LANRAREL.ArenaResultNotify notify)
		{
			if (notify.roleid == LocalPlayer.GetInstance ().GetId ()) {
				this.Progress.GameScores.Clear ();
				for (int i = 0; i < notify.results.Count; i++) {
					Dictionary<int, ArenaProgress.GameScore> scores = this.Progress.GameScores;
					int conditionId = (int)notify.conditions [i];
					ArenaProgress.GameScore value = new ArenaProgress.GameScore ();
					value.score = (double)notify.scores [i];
					value.is_passed = (byte)notify.results [i] == 1;
					scores [conditionId] = value;
				}
				this.Progress.ResultGrade = notify.grade;
			}
		}
		/// <summary>
		/// A failed round finishes Progress for the arena in play with rank and grade -1, which
		/// HasEarnedStars reads as no stars earned. StarFinished always fires; RoundFinished fires
		/// only when Progress.BuffPoint equals the local player's id.
		/// </summary>
		public void OnArenaFail (int arenaId)
		{
			if (arenaId == this.Progress.ArenaId) {
				this.Progress.IsFinished = true;
				this.Progress.IsRankLoaded = true;
				this.Progress.Rank = -1;
				this.Progress.Grade = -1;
			}
			this.Raise (this.StarFinished, arenaId);
			if (this.Progress.BuffPoint == LocalPlayer.GetInstance ().GetId ()) {
				this.Raise (this.RoundFinished, arenaId);
			}
		}
		/// <summary>
		/// Marks rewards as pending, with the count from the server.
		/// </summary>
		public void OnNotDrawRewardNotify (LANRAREL.ArenaNotDrawRewardNotify notify)
		{
			this.notDrawRewardCount = notify.not_draw_reward;
			this.Progress.IsRewardPending = true;
		}
		/// <summary>
		/// Only a zero return code clears the pending count; any other code keeps it.
		/// </summary>
		public void OnObtainNotDrawRewardReply (LANRAREL.ArenaObtainNotDrawReward_Re reply)
		{
			if (reply.retcode == 0) {
				this.Progress.IsRewardPending = false;
				this.notDrawRewardCount = 0;
			}
		}
		/// <summary>
		/// Joins the texts of one grade's conditions with the configured link word, so conditions
		/// c1 and c2 give text(c1) + link_word + text(c2). An unknown arena, a grade at or past the
		/// end of the grade list, or a grade with no conditions gives an empty string.
		/// </summary>
		public string BuildGradeText (int arenaId, int grade)
		{
			Metadata.StarTemplate template = this.GetStarTemplate (arenaId);
			Metadata.StarCraftConfig config = Metadata.Config.Item<Metadata.StarCraftConfig> ();
			if (template == null || template.grades.Length <= grade) {
				return string.Empty;
			}
			string text = string.Empty;
			for (int i = 0; i < template.grades [grade].conditions.Length; i++) {
				if (i == 0) {
					text = this.BuildConditionText (template.grades [grade].conditions [i]);
				} else {
					text += config.link_word;
					text += this.BuildConditionText (template.grades [grade].conditions [i]);
				}
			}
			return text;
		}

		/// <summary>
		/// Fills the condition format: %para1% and %para2% become the parameters in red, with a
		/// percent sign for accuracy, and %dataname% becomes the data-filter phrase in green, with
		/// the data name already put into it. Example: accuracy with para1 90 puts "[ff0000]90%[-]"
		/// in place of %para1%. Each enum value indexes a config string array, so the arrays need
		/// an entry for it.
		/// </summary>
		public string BuildConditionText (Metadata.ArenaGradeCondition condition)
		{
			Metadata.StarCraftConfig config = Metadata.Config.Item<Metadata.StarCraftConfig> ();
			string result = string.Empty;
			string text = config.data_filter_format [(int)condition.data_filter];
			text = text.Replace ("%dataname%", config.data_names [(int)condition.data_type]);
			string text2 = "[ffff00]" + config.condition_format [(int)condition.condition];
			string text3 = string.Empty;
			if (condition.data_type == Metadata.ArenaGradeCondition.DataType.Accuracy) {
				text3 = "%";
			}
			text2 = text2.Replace ("%para1%", string.Concat (new object[] {
				"[ff0000]",
				condition.para1,
				text3,
				"[-]"
			}));
			text2 = text2.Replace ("%para2%", string.Concat (new object[] {
				"[ff0000]",
				condition.para2,
				text3,
				"[-]"
			}));
			result = text2.Replace ("%dataname%", "[00ff00]" + text + "[-]");
			return result;
		}
		public int GetEnergyNeeded (int arenaId)
		{
			ArenaStar star = this.FindCurrentStar (arenaId);
			if (star == null) {
				return 0;
			}
			return star.Template.energyNeeded;
		}
		public long GetBestScore (int arenaId)
		{
			ArenaStar star = this.FindCurrentStar (arenaId);
			return (star == null) ? 0L : star.Score;
		}
		public string GetSpriteName (int arenaId)
		{
			ArenaStar star = this.FindCurrentStar (arenaId);
			return (star == null || star.StarSet == null) ? null : star.StarSet.Template.spritename;
		}
		public long GetLastScore (int arenaId)
		{
			ArenaStar star = this.FindCurrentStar (arenaId);
			return (star == null) ? 0L : star.LastScore;
		}
		public int GetStarBest (int arenaId)
		{
			ArenaStar star = this.FindCurrentStar (arenaId);
			return (star == null) ? 0 : star.Best;
		}
		public int GetStarPercent (int arenaId)
		{
			ArenaStar star = this.FindCurrentStar (arenaId);
			return (star == null) ? 0 : star.Percent;
		}
		/// <summary>
		/// 9999 stands for no rank when the arena has no current star.
		/// </summary>
		public int GetRank (int arenaId)
		{
			ArenaStar star = this.FindCurrentStar (arenaId);
			if (star == null) {
				return 9999;
			}
			return star.Rank;
		}
		public int TotalPercent {
			get {
				return this.totalPercent;
			}
		}
		public long TotalScore {
			get {
				return this.totalScore;
			}
		}
		/// <summary>
		/// Returns the configured format string without substitution; the arena id does not change
		/// it.
		/// </summary>
		public string GetStarcraftName (int arenaId)
		{
			Metadata.StarCraftConfig config = Metadata.Config.Item<Metadata.StarCraftConfig> ();
			string starcraft_name_format = config.starcraft_name_format;
			return starcraft_name_format;
		}
		public string GetStarName (int arenaId)
		{
			Metadata.StarCraftConfig config = Metadata.Config.Item<Metadata.StarCraftConfig> ();
			string star_name_format = config.star_name_format;
			return star_name_format;
		}
		/// <summary>
		/// A set is complete when every star in the chosen list has a best above zero. A missing or
		/// empty list counts as complete, and an unknown set does not.
		/// </summary>
		public bool IsSetComplete (int setId, bool useNewStars)
		{
			ArenaStarSet starSet = this.FindStarSet (setId);
			if (starSet == null) {
				return false;
			}
			List<ArenaStar> list = starSet.ActiveStars;
			if (useNewStars) {
				list = starSet.NewStars;
			}
			if (list == null) {
				return true;
			}
			using (List<ArenaStar>.Enumerator enumerator = list.GetEnumerator ()) {
				while (enumerator.MoveNext ()) {
					ArenaStar current = enumerator.Current;
					if (!this.IsStarCleared (current.Template.id)) {
						return false;
					}
				}
			}
			return true;
		}
		/// <summary>
		/// Looks at the IsActive flag of active and new stars; old stars are not checked.
		/// </summary>
		public bool HasActiveStar (int setId)
		{
			ArenaStarSet starSet = this.FindStarSet (setId);
			return starSet != null && starSet.HasActiveStar ();
		}
		/// <summary>
		/// The current star must be active and not marked old.
		/// </summary>
		public bool IsStarActive (int arenaId)
		{
			ArenaStar star = this.FindCurrentStar (arenaId);
			return star != null && !star.IsOld && star.IsActive;
		}
		/// <summary>
		/// Cleared means a best grade above zero; the star id must exist in starsById.
		/// </summary>
		internal bool IsStarCleared (int starId)
		{
			ArenaStar star = this.FindStarById (starId);
			return star.Best > 0;
		}
		public Metadata.StarTemplate GetStarTemplate (int arenaId)
		{
			ArenaStar star = this.FindCurrentStarOfSet (arenaId);
			if (star != null) {
				return star.Template;
			}
			return null;
		}
		public Metadata.StarSetTemplate GetStarSetTemplate (int setId)
		{
			ArenaStarSet starSet = this.FindStarSet (setId);
			if (starSet != null) {
				return starSet.Template;
			}
			return null;
		}
		public Metadata.StarArenaTemplate GetArenaTemplate ()
		{
			ArenaGroup group = this.GetCurrentGroup ();
			if (group != null) {
				return group.Template;
			}
			return null;
		}
		/// <summary>
		/// Yields at most one id, the current group's template id, and none before a group is
		/// loaded.
		/// </summary>
		public IEnumerable<int> GetArenaIds ()
		{
			return new EnumerableWrapper<int> (this.EnumerateArenaIds (false));
		}
		public IEnumerable<int> GetStarSetIds ()
		{
			return new EnumerableWrapper<int> (this.EnumerateStarSetIds ());
		}
		/// <summary>
		/// Yields the ids of the set's active or new stars in list order; an unknown set yields
		/// nothing.
		/// </summary>
		public IEnumerable<int> GetStarIdsIn (int setId, bool useNewStars)
		{
			return new EnumerableWrapper<int> (this.EnumerateStarIds (setId, useNewStars));
		}
		internal ArenaStar FindStarById (int starId)
		{
			ArenaStar result = null;
			if (this.starsById.TryGetValue (starId, out result)) {
				return result;
			}
			return null;
		}
		/// <summary>
		/// Arena ids and set ids are the same key here.
		/// </summary>
		internal ArenaStar FindCurrentStar (int arenaId)
		{
			return this.FindCurrentStarOfSet (arenaId);
		}
		/// <summary>
		/// Null when the set is unknown or its CurrentStarId names no loaded star, as after a music
		/// switch that found no match.
		/// </summary>
		internal ArenaStar FindCurrentStarOfSet (int setId)
		{
			ArenaStarSet starSet = null;
			ArenaStar result = null;
			if (!this.starSetsById.TryGetValue (setId, out starSet)) {
				return null;
			}
			if (this.starsById.TryGetValue (starSet.CurrentStarId, out result)) {
				return result;
			}
			return null;
		}
		internal ArenaStarSet FindStarSet (int setId)
		{
			ArenaStarSet result = null;
			if (this.starSetsById.TryGetValue (setId, out result)) {
				return result;
			}
			return null;
		}
		internal ArenaGroup GetCurrentGroup ()
		{
			return this.currentGroup;
		}
		private IEnumerator<int> EnumerateStarSetIds ()
		{
			ArenaGroup info = this.GetCurrentGroup ();
			if (info == null) {
				yield break;
			}
			List<ArenaStarSet> list = info.StarSets;
			{
				foreach (ArenaStarSet current in list) {
					yield return current.Template.id;
				}
			}
		}
		private IEnumerator<int> EnumerateStarIds (int setId, bool useNewStars)
		{
			ArenaStarSet set;
			if (!this.starSetsById.TryGetValue (setId, out set)) {
				yield break;
			}
			foreach (ArenaStar current in (useNewStars ? set.NewStars : set.ActiveStars)) {
				yield return current.Template.id;
			}
		}
		private IEnumerator<int> EnumerateArenaIds (bool flag)
		{
			ArenaGroup info = this.GetCurrentGroup ();
			if (info == null) {
				yield break;
			}
			yield return info.Template.id;
		}
		/// <summary>
		/// Sets the arena, applies its game mode when it resolves to a star, and starts a fresh
		/// round. ResetProgress keeps ArenaId, so the assignment after it is what moves Progress to
		/// the new arena. BuffPoint and the stats from the last round stay.
		/// </summary>
		public void SwitchArena (int arenaId)
		{
			this.CurrentArenaId = arenaId;
			Metadata.StarTemplate template = ArenaManager.GetInstance ().GetStarTemplate (arenaId);
			if (template != null) {
				RoomState.GetInstance ().SetGameMode (template.game_mode);
			}
			this.Progress.ResetProgress ();
			this.Progress.ArenaId = arenaId;
		}
		/// <summary>
		/// Rebuilds everything from a full snapshot: state is cleared, then each played arena is
		/// replayed through ApplyArenaResult. Because the scores were reset to zero, every replayed
		/// score is higher and adds its share to the totals. Events are held back while IsLoading
		/// is set, and none is raised afterwards.
		/// </summary>
		public void OnArenaInfoAll (LANRAREL.ArenaInfoAllNotify notify)
		{
			this.IsLoading = true;
			this.ResetState ();
			Debug.Log ("*******OnArenaInfoAllNotify >>>>>> " + notify.arena_info.played_arenas.Count);
			foreach (LANRAREL.Rpcdata.Arena current in notify.arena_info.played_arenas) {
				this.ApplyArenaResult (current);
			}
			// Overwrites the -1 that ResetState left.
			this.notDrawRewardCount = notify.arena_info.not_draw_reward_item;
			BuffManager.GetInstance ().SelectCard (notify.arena_info.buff_point);
			this.IsLoading = false;
		}
		/// <summary>
		/// Applies each music entry in order through ApplyArenaMusic, so each one raises
		/// MusicUpdated when its set's music changes.
		/// </summary>
		public void OnAllArenaMusic (LANRAREL.GetAllArenaMusic_Re reply)
		{
			foreach (LANRAREL.Rpcdata.ArenaMusic current in reply.allmusic) {
				this.ApplyArenaMusic (current);
			}
		}
		/// <summary>
		/// A cached answer goes back through OnTopTableReply, so TopTableChanged fires either way.
		/// Otherwise the request is sent with the local player's id.
		/// </summary>
		public void RequestTopTable (int rangeStart, int rangeEnd, int tableId)
		{
			// A reply for the same table and range is reused without a new request.
			if (this.LastTopTableReply != null && this.LastTopTableReply.tableid == tableId && this.LastTopTableReply.rangestart == rangeStart && this.LastTopTableReply.rangeend == rangeEnd) {
				this.OnTopTableReply (this.LastTopTableReply);
				return;
			}
			ProtocolSender.SendProtocol (new LANRAREL.TopTableGet {
				rangestart = rangeStart,
				rangeend = rangeEnd,
				tableid = tableId,
				roleid = LocalPlayer.GetInstance ().GetId ()
			});
		}
		public HandleResult OnTopTableReply (LANRAREL.IO.Protocol protocol)
		{
			Debug.Log ("******OnTopTableGet_Re : Arena******");
			LANRAREL.TopTableGet_Re topTableGet_Re = protocol as LANRAREL.TopTableGet_Re;
			// A clone of the reply is kept as the cache for later identical requests.
			this.LastTopTableReply = (topTableGet_Re.Clone () as LANRAREL.TopTableGet_Re);
			if (this.TopTableChanged != null) {
				this.TopTableChanged (this.LastTopTableReply.tableid);
			}
			return HandleResult.a;
		}
		/// <summary>
		/// Zeroes star scores in the current group's sets, clears Progress except ArenaId,
		/// BuffPoint and the stats, zeroes the totals, and sets the pending-reward count to -1.
		/// </summary>
		private void ResetState ()
		{
			this.currentGroup.ResetStarSets ();
			this.notDrawRewardCount = -1;
			this.progress.ResetProgress ();
			this.totalScore = 0L;
			this.totalPercent = 0;
		}
		/// <summary>
		/// Builds the object graph from the templates. Dictionary.Add throws on a repeated key, so
		/// set ids and star ids must be unique across all templates.
		/// </summary>
		private void LoadTemplates ()
		{
			this.starsById.Clear ();
			this.starSetsById.Clear ();
			foreach (Metadata.StarArenaTemplate current in Metadata.Template.Items<Metadata.StarArenaTemplate>()) {
				ArenaGroup group = new ArenaGroup ();
				group.StarSets = new List<ArenaStarSet> ();
				group.Template = current;
				this.currentGroup = group;
				for (int i = 0; i < group.Template.starSets.Length; i++) {
					ArenaStarSet starSet = new ArenaStarSet ();
					starSet.Index = i;
					starSet.Group = group;
					starSet.Template = group.Template.starSets [i];
					starSet.OldStars = new List<ArenaStar> ();
					starSet.ActiveStars = new List<ArenaStar> ();
					starSet.NewStars = new List<ArenaStar> ();
					this.starSetsById.Add (starSet.Template.id, starSet);
					if (starSet.Template.stars != null) {
						// Server time, read once per set, decides which stars are old.
						DateTime now = TimeFormatter.FromUnixTime (Game.Instance.CurrentTimeServer);
						int activeIndex = -1;
						// Stars are classed in template order. An updatetime before now makes a
						// star old; the first star that is not old becomes the active and current
						// star, and later ones that are not old become new. Example: times past,
						// future, future give old, active, new.
						for (int j = 0; j < starSet.Template.stars.Length; j++) {
							ArenaStar star = new ArenaStar ();
							star.Index = j;
							star.Template = starSet.Template.stars [j];
							star.StarSet = starSet;
							this.starsById.Add (star.Template.id, star);
							try {
								DateTime updateTime = DateTime.Parse (star.Template.updatetime);
								if (updateTime.CompareTo (now) < 0) {
									starSet.OldStars.Add (star);
									star.IsOld = true;
									star.IsActive = false;
								} else if (activeIndex >= 0) {
									starSet.NewStars.Add (star);
									star.IsActive = false;
									star.IsOld = false;
								} else {
									starSet.ActiveStars.Add (star);
									star.IsOld = false;
									star.IsActive = true;
									activeIndex = j;
									starSet.CurrentStarId = star.Template.id;
								}
							} catch (Exception) {
								Debug.Log ("*****Error when parsing updatetime: " + star.Template.updatetime);
								// A star with a bad updatetime is left out of the set lists, and
								// loading goes on with the next star.
								continue;
							}
						}
						// Logged when every star of the set was old or unparsable; the fallback
						// below may still pick one.
						if (activeIndex == -1) {
							Debug.LogError ("*****Not new music in current star!*****");
						}
						// With no active star, the last old star in template order is brought back
						// and made current.
						if (starSet.ActiveStars.Count == 0 && starSet.OldStars.Count > 0) {
							int index = starSet.OldStars.Count - 1;
							ArenaStar lastOld = starSet.OldStars [index];
							lastOld.IsOld = false;
							lastOld.IsActive = true;
							starSet.ActiveStars.Add (lastOld);
							starSet.CurrentStarId = lastOld.Template.id;
							starSet.OldStars.Remove (lastOld);
						}
					}
					group.StarSets.Add (starSet);
				}
				// Zeroes all scores of the new sets.
				group.ResetStarSets ();
			}
			// starSetCount counts the sets of all templates, and keeps its default of 9 when no
			// star at all was loaded.
			if (this.starsById.Count > 0) {
				this.starSetCount = this.starSetsById.Count;
			}
			Debug.Log ("********CurrentServerTime>>>>>" + TimeFormatter.FromUnixTime (Game.Instance.CurrentTimeServer).ToString ());
		}
		public int ReadCurrentArenaId ()
		{
			return this.currentArenaId;
		}
		/// <summary>
		/// State of the round in play for the arena in ArenaId; the setters are internal, so only
		/// this assembly updates it.
		/// </summary>
		public class ArenaProgress
		{
			public Dictionary<int, GameScore> GameScores = new Dictionary<int, GameScore> ();
			public List<LANRAREL.Rpcdata.RoleIdAndName> ChallengeRoles = new List<LANRAREL.Rpcdata.RoleIdAndName> ();
			public List<LANRAREL.Rpcdata.GArenaRank> Ranks = new List<LANRAREL.Rpcdata.GArenaRank> ();
			public ArenaProgress ()
			{
			}
			/// <summary>
			/// Compared with the local player's id in OnArenaFail.
			/// </summary>
			public long BuffPoint { get; internal set; }
			public int ArenaId { get; internal set; }
			public bool IsFinished { get; internal set; }
			public bool IsRankLoaded { get; internal set; }
			public bool IsRewardPending { get; internal set; }
			public int Score { get; internal set; }
			public int Rank { get; internal set; }
			public int Grade { get; internal set; }
			public int ResultGrade { get; internal set; }
			public int AwardItemId { get; internal set; }
			public int AwardItemCount { get; internal set; }
			public int Money { get; internal set; }
			public int Duration { get; internal set; }
			public int Exp { get; internal set; }
			/// <summary>
			/// False after ResetProgress, since Grade becomes -1, and after a failed round.
			/// </summary>
			public bool HasEarnedStars ()
			{
				return this.IsFinished && this.Grade > 0;
			}
			/// <summary>
			/// Grade and ResultGrade reset to -1, while ArenaId, BuffPoint and the stats are kept.
			/// </summary>
			internal void ResetProgress ()
			{
				this.IsFinished = false;
				this.IsRankLoaded = false;
				this.ChallengeRoles.Clear ();
				this.Ranks.Clear ();
				this.IsRewardPending = false;
				this.Grade = -1;
				this.Score = 0;
				this.Rank = 0;
				this.ResultGrade = -1;
			}

			/// <summary>
			/// One condition's score and whether it passed, stored by condition id.
			/// </summary>
			public struct GameScore {
				public double score;
				public bool is_passed;
			}
		}
		/// <summary>
		/// One star of a set, with its template and the player's results on it; a star sits in at
		/// most one of the set's three lists.
		/// </summary>
		internal class ArenaStar
		{
			public Metadata.StarTemplate Template;
			public ArenaStarSet StarSet;
			public int Index;
			public int Score;
			public int Percent;
			public int LastScore;
			public int Rank;
			public int Best;
			public bool IsActive;
			public bool IsOld;
			public ArenaStar ()
			{
			}
			/// <summary>
			/// Clears results only; list membership and the active and old flags stay.
			/// </summary>
			public void ResetScores ()
			{
				this.Best = 0;
				this.Rank = 0;
				this.Score = 0;
				this.LastScore = 0;
				this.Percent = 0;
			}
		}
		/// <summary>
		/// One set of stars. OldStars, ActiveStars and NewStars split the stars by update time and
		/// music switches, and CurrentStarId names the star that the set's arena lookups return.
		/// </summary>
		internal class ArenaStarSet
		{
			public Metadata.StarSetTemplate Template;
			public ArenaGroup Group;
			public int Index;
			public int CurrentStarId;
			public List<ArenaStar> OldStars;
			public List<ArenaStar> ActiveStars;
			public List<ArenaStar> NewStars;
			public ArenaStarSet ()
			{
			}
			public bool HasActiveStar ()
			{
				using (List<ArenaStar>.Enumerator enumerator = this.ActiveStars.GetEnumerator ()) {
					while (enumerator.MoveNext ()) {
						ArenaStar current = enumerator.Current;
						if (current.IsActive) {
							return true;
						}
					}
				}
				using (List<ArenaStar>.Enumerator enumerator2 = this.NewStars.GetEnumerator ()) {
					while (enumerator2.MoveNext ()) {
						ArenaStar current2 = enumerator2.Current;
						if (current2.IsActive) {
							return true;
						}
					}
				}
				return false;
			}
			/// <summary>
			/// Zeroes the results of stars in all three lists; stars in none of them keep theirs.
			/// </summary>
			public void ResetStars ()
			{
				using (List<ArenaStar>.Enumerator enumerator = this.OldStars.GetEnumerator ()) {
					while (enumerator.MoveNext ()) {
						ArenaStar current = enumerator.Current;
						current.ResetScores ();
					}
				}
				using (List<ArenaStar>.Enumerator enumerator2 = this.ActiveStars.GetEnumerator ()) {
					while (enumerator2.MoveNext ()) {
						ArenaStar current2 = enumerator2.Current;
						current2.ResetScores ();
					}
				}
				using (List<ArenaStar>.Enumerator enumerator3 = this.NewStars.GetEnumerator ()) {
					while (enumerator3.MoveNext ()) {
						ArenaStar current3 = enumerator3.Current;
						current3.ResetScores ();
					}
				}
			}
		}
		/// <summary>
		/// One arena template with its star sets in template order.
		/// </summary>
		internal class ArenaGroup
		{
			public Metadata.StarArenaTemplate Template;
			public List<ArenaStarSet> StarSets;
			public ArenaGroup ()
			{
			}
			public void ResetStarSets ()
			{
				using (List<ArenaStarSet>.Enumerator enumerator = this.StarSets.GetEnumerator ()) {
					while (enumerator.MoveNext ()) {
						ArenaStarSet current = enumerator.Current;
						current.ResetStars ();
					}
				}
			}
		}
	}
}
