/*
 * Drives a chapter-based stage-selection screen and its badge reward shop, sitting between a stage
 * manager singleton, a UIChapterRoot view and a UIChapterBadgeShopDlg view. ChapterController
 * keeps the chosen section, chapter and subchapter, rebuilds the list entries for each level when
 * a choice changes, and calls the view's Update methods through null-guarded Notify helpers.
 * Stage-manager and photo-cache events feed back into the same state, and a stage finish that
 * arrives while the subchapter view is hidden is recorded and replayed once that view is shown.
 * ChapterShopController is created by ChapterController's constructor; it builds normal and elite
 * badge reward lists when its dialog opens and keeps, for each list, the index of the first
 * unclaimed reward, which is the only one it will request a claim for.
 */
using System;
using System.Collections.Generic;
using Metadata;

namespace ActivityControllers
{
    /// <summary>
    /// Owns the section → chapter → subchapter selection and the four entry lists that the view
    /// reads by reference through the accessor methods near the end of the class. Every Notify call
    /// is a no-op until SetChapterRoot has supplied the view, so state can be changed before the
    /// view exists.
    /// </summary>
    public class ChapterController : global::ListItems.ControllerBase
	{
        /// <summary>
        /// Set when a stage finish arrives while the subchapter view is not showing. OpenProgress,
        /// IsReady and OnSubchapterRootShown check it and replay the finish.
        /// </summary>
        private bool restorePending = false;
        private UIChapterRoot chapterRoot;
		/// <summary>
		/// Section id, chapter id and subchapter (stage) id of the current selection. Values of
		/// zero or below mean nothing is chosen yet, which the zero-argument branches of
		/// SetProgress test for.
		/// </summary>
		private int currentSection;
		private int currentChapter;
		private int currentSubchapter;
		/// <summary>
		/// Rank type of the last RequestRank call; OnStageRankReceived drops replies of the other
		/// type.
		/// </summary>
		private bool isEliteRank = false;
		private List<StageEntry> stageEntries = new List<StageEntry>();
		private List<SubchapterEntry> subchapterEntries = new List<SubchapterEntry>();
		private List<RankEntry> rankEntries = new List<RankEntry>();
		private List<ProvocateRecord> provocateEntries = new List<ProvocateRecord>();
		/// <summary>
		/// Registers the shop controller and subscribes to stage-manager and photo events.
		/// Unsubscribe removes the same handlers, relying on delegate equality by target and
		/// method.
		/// </summary>
		public ChapterController(string name) : base(name)
		{
			UIControllerManager.AddUIController(new ChapterShopController("UIChapterShopController"));
			global::Activities.StageManager.GetInstance().AddStageFinishedListener(new global::Activities.StageManager.StageIdHandler(OnStageFinished));
			global::Activities.StageManager.GetInstance().AddStageUnlockedListener(new global::Activities.StageManager.StageIdHandler(OnStageStateChanged));
			global::Activities.StageManager.GetInstance().AddStageProgressListener(new global::Activities.StageManager.StageIdHandler(RefreshSubchapter));
			global::Activities.StageManager.GetInstance().AddDataRefreshedListener(new global::Activities.StageManager.StageIdHandler(OnEnergyChanged));
			global::Activities.StageManager.GetInstance().AddScoreImprovedListener(new global::Activities.StageManager.StageIdHandler(OnCommonInfoChanged));
			global::Activities.StageManager.GetInstance().AddBadgeChangedListener(new global::Activities.StageManager.StageIdHandler(OnItemChanged));
			PhotoCache.Instance.AddFacePhotoHandler(new PhotoCache.FacePhotoHandler(OnFacePhotoLoaded));
		}

		public override void Unsubscribe()
		{
			global::Activities.StageManager.GetInstance().RemoveStageFinishedListener(new global::Activities.StageManager.StageIdHandler(OnStageFinished));
			global::Activities.StageManager.GetInstance().RemoveStageUnlockedListener(new global::Activities.StageManager.StageIdHandler(OnStageStateChanged));
			global::Activities.StageManager.GetInstance().RemoveStageProgressListener(new global::Activities.StageManager.StageIdHandler(RefreshSubchapter));
			global::Activities.StageManager.GetInstance().RemoveDataRefreshedListener(new global::Activities.StageManager.StageIdHandler(OnEnergyChanged));
			global::Activities.StageManager.GetInstance().RemoveScoreImprovedListener(new global::Activities.StageManager.StageIdHandler(OnCommonInfoChanged));
			global::Activities.StageManager.GetInstance().RemoveBadgeChangedListener(new global::Activities.StageManager.StageIdHandler(OnItemChanged));
			PhotoCache.Instance.RemoveFacePhotoHandler(new PhotoCache.FacePhotoHandler(OnFacePhotoLoaded));
		}

		public override System.Collections.IEnumerator CreateRoutine()
		{
			// Returns the dialog manager's enumerator that makes sure a UIChapterRoot instance
			// exists.
			return global::DanceGame.DialogManager.Instance().EnsureUI(typeof(UIChapterRoot));
		}
        public bool StartRoutine()
        {
            // True only while a view is attached and it reports the subchapter panel as shown;
            // OnStageFinished uses this to decide whether to handle a finish now or defer it.
            return chapterRoot != null && chapterRoot.IsShowSubchapter;
        }
        public bool Name()
        {
            return chapterRoot != null && chapterRoot.IsShowChapter;
        }

		public void OnStageRankReceived(LANRAREL.StageGetRank_Re proto)
		{
			// Accepts the reply only for the current subchapter, with retcode 0 and the rank type
			// last requested (2 for elite, 1 otherwise). A reply that arrives after the selection
			// has moved on is dropped.
			if (currentSubchapter == proto.stageid && proto.retcode == 0)
			{
				if (isEliteRank && proto.rank_type == 2 || !isEliteRank && proto.rank_type == 1)
				{
					// The list is rebuilt from scratch. Each entry starts with a stock avatar
					// picked by gender (0 gets the boy texture) until its face photo loads.
					rankEntries.Clear();
					for (int i = 0; i < proto.ranks.Count; i++)
					{
						var p = proto.ranks[i];
                        RankEntry v;
						v = new RankEntry()
						{
							RoleName = p.rolename.ToString(),
							Gender = (Gender)p.gender,
							Rank = p.rank,
							Score = p.score,
							RoleId = p.roleid,
							Avatar = p.gender == 0 ? PhotoCache.Instance.boyPhotoTexture : PhotoCache.Instance.girlTexture
						};
						rankEntries.Add(v);
					}
					// Photo results come back through OnFacePhotoLoaded, which matches them to
					// entries by RoleId.
					foreach (var info in rankEntries)
					{
						PhotoCache.Instance.QueryFacePhoto(Game.Instance.CurServerId, info.RoleId, true, false);
					}
					NotifyRankList();
				}
			}
		}
		public void IsReady()
		{
			// Replays a deferred stage finish by selecting the session's current stage.
			if (restorePending)
				SetProgress(-1, -1, global::Activities.StageManager.GetInstance().GetSession().GetStageId());
		}
		public void HideAll()
		{
			if (chapterRoot != null)
				chapterRoot.ShowAll(false);
		}

		public void OpenProgress(int finished_stage, int finished_substage, int teaching_stage)
		{
			// A pending finish is handled through SetProgress, which also asks for the subchapter
			// panel. The GetUI call below still runs afterwards and shows the chapter panel as
			// well.
			if (restorePending)
			{
				SetProgress(-1, -1, global::Activities.StageManager.GetInstance().GetSession().GetStageId());
			}
			else
			{
				// Resolution rules shared with SetProgress. A positive teaching_stage fixes the
				// chapter, and a positive chapter fixes the section, so a stage id alone selects
				// all three levels. For each level, a negative value picks the default, a positive
				// one selects it explicitly, and zero keeps the current choice unless none exists
				// yet.
				if (teaching_stage > 0)
				{
					finished_substage = global::Activities.StageManager.GetInstance().GetChapterId(teaching_stage);
				}
				if (finished_substage > 0)
				{
					finished_stage = global::Activities.StageManager.GetInstance().GetStageIdOfChapter(finished_substage);
				}
				if (finished_stage < 0)
				{
					SelectLatestSection();
				}
				else if (finished_stage > 0)
				{
					currentSection = finished_stage;
				}
				else
				{
					// The zero case for the section tests currentChapter, not currentSection.
					if (currentChapter <= 0)
						SelectLatestSection();
				}
				// LoadStageEntries rebuilds the chapter list for the section chosen above and
				// returns that section's default chapter.
				var temp = LoadStageEntries();
				if (finished_substage < 0)
				{
					SetChapter(temp);
				}
				else if (finished_substage > 0)
				{
					SetChapter(finished_substage);
				}
				else
				{
					if (currentChapter <= 0)
						SetChapter(temp);
				}
				// Reloaded here so the default subchapter matches the chapter chosen above,
				// because SetChapter returns early when the chapter is unchanged.
				temp = LoadSubchapterEntries();
				if (teaching_stage < 0)
				{
					SetSubchapter(temp);
				}
				else if (teaching_stage > 0)
				{
					SetSubchapter(teaching_stage);
				}
				else
				{
					if (currentSubchapter <= 0)
						SetSubchapter(temp);
				}
			}
			global::DanceGame.DialogManager.Instance().GetUI(typeof(UIChapterRoot), new System.Action<UnityEngine.Component>(OnChapterRootShown));
		}
		/// <summary>
		/// Same resolution as the non-pending branch of OpenProgress, but finishes by showing the
		/// subchapter panel. Example: SetProgress(-1, -1, 1203) sets the chapter from
		/// GetChapterId(1203), the section from that chapter, and then the subchapter to 1203.
		/// </summary>
		public void SetProgress(int finished_stage, int finished_substage, int teaching_stage)
		{
			if (teaching_stage > 0)
			{
				finished_substage = global::Activities.StageManager.GetInstance().GetChapterId(teaching_stage);
			}
			if (finished_substage > 0)
			{
				finished_stage = global::Activities.StageManager.GetInstance().GetStageIdOfChapter(finished_substage);
			}
			if (finished_stage < 0)
			{
				SelectLatestSection();
			}
			else if (finished_stage > 0)
			{
				currentSection = finished_stage;
			}
			else
			{
				if (currentChapter <= 0)
					SelectLatestSection();
			}
			var temp = LoadStageEntries();
			if (finished_substage < 0)
			{
				SetChapter(temp);
			}
			else if (finished_substage > 0)
			{
				SetChapter(finished_substage);
			}
			else
			{
				if (currentChapter <= 0)
					SetChapter(temp);
			}
			temp = LoadSubchapterEntries();
			if (teaching_stage < 0)
			{
				SetSubchapter(temp);
			}
			else if (teaching_stage > 0)
			{
				SetSubchapter(teaching_stage);
			}
			else
			{
				if (currentSubchapter <= 0)
					SetSubchapter(temp);
			}
			global::DanceGame.DialogManager.Instance().GetUI(typeof(UIChapterRoot), new System.Action<UnityEngine.Component>(OnSubchapterRootShown));
		}
		
		public void OnStageFinished(int i)
		{
			// When the subchapter panel is hidden, the finish is only recorded.
			// OnSubchapterRootShown calls back here once the panel is visible.
			if (!StartRoutine())
			{
				restorePending = true;
				return;
			}
			restorePending = false;
            // Stages with a grade above zero request rank type 1; ungraded ones request the elite
            // type 2.
            if (global::Activities.StageManager.GetInstance().GetStageGrade(currentSubchapter) > 0)
            {
                RequestRank(false);
            }
            else
            {
                RequestRank(true);
            }
            // Moves the selection to the stage that follows the finished one, but only if one
            // exists and the session reports it as finished.
            var n = global::Activities.StageManager.GetInstance().GetNextSubStageId(i, 1);
			if (n > 0 && global::Activities.StageManager.GetInstance().GetSession().IsFinished())
				SetProgress(-1, -1, n);
		}
		private void OnFacePhotoLoaded(int order, long p, UnityEngine.Texture2D texture, bool isNeedScale)
		{
			// A null texture leaves the stock avatar in place. Every entry with a matching RoleId
			// is updated, so duplicate role ids all get the photo.
			if (texture == null)
				return;
			foreach (var info in rankEntries)
			{
				if (info.RoleId == p)
				{
					info.Avatar = texture;
					info.Refresh();
				}
			}
		}
		public void OnEnergyChanged(int i)
		{
			NotifyCommonInfo();
			// The view's energy countdown is restarted after a data refresh so it follows the new
			// values.
			if (chapterRoot != null)
				chapterRoot.RestartEnergyCountDown();
		}
		public void OnCommonInfoChanged(int i)
		{
			NotifyCommonInfo();
		}
		public void OnItemChanged(int i)
		{
			NotifyCommonInfo();
		}
		public void OnStageStateChanged(int i)
		{
			// Clears the pending-play marker on every listed substage that CompareStages ranks as
			// -1 against the changed stage id.
			foreach (var p in SubchapterEntries())
			{
				if (p.IsPendingPlay && global::Activities.StageManager.GetInstance().CompareStages(p.Id, i) == -1)
				{
					p.IsPendingPlay = false;
					p.Refresh();
				}
			}
		}
		public void SetSubchapter(int i)
		{
			// Selecting the current subchapter again does nothing. A new selection requests its
			// rank list, reloads its challenge records and refreshes the view.
			if (currentSubchapter != i)
			{
				currentSubchapter = i;
                if (global::Activities.StageManager.GetInstance().GetStageGrade(currentSubchapter) > 0)
                {
                    RequestRank(false);
                }
                else
                {
                    RequestRank(true);
                }
                LoadProvocateEntries();
				NotifyCurrentSubchapter();
			}
		}
		public void SetSubchapterOpen(int i)
		{
			SetSubchapter(i);
			// Selects the subchapter and then shows the subchapter panel once the view is
			// available.
			global::DanceGame.DialogManager.Instance().GetUI(typeof(UIChapterRoot), new System.Action<UnityEngine.Component>(OnSubchapterShown));
		}

        public void ShowBadgeShop()
        {
            global::UIControllerManager.GetUIController<ChapterShopController>("UIChapterShopController").StartRoutine();
        }
        public void SetChapterRoot(UIChapterRoot comp)
        {
            chapterRoot = comp;
        }
		public void SetChapter(int i)
		{
			// A repeated chapter is ignored. A new one rebuilds the subchapter list; its
			// default-subchapter return value is not used here.
			if (currentChapter == i)
				return;
			currentChapter = i;
			LoadSubchapterEntries();
			NotifySubStageList();
			NotifyCurrentChapter();
		}

		public void RefreshSubchapter(int stageId)
		{
			// Ignores stages outside the current chapter. Only the first entry with a matching id
			// is updated, then the loop stops.
			if (currentChapter == global::Activities.StageManager.GetInstance().GetChapterId(stageId))
			{
				foreach (var p in SubchapterEntries())
				{
					if (p.Id == stageId)
					{
						// Badges are recomputed only when the grade changes; best score and
						// unlocked state are refreshed every time.
						if (p.Grade != global::Activities.StageManager.GetInstance().GetStageGrade(stageId))
						{
							p.Grade = global::Activities.StageManager.GetInstance().GetStageGrade(stageId);
							p.Badges = global::Activities.StageManager.GetInstance().GetGradeBadges(stageId, p.Grade, 3);
						}
						p.Price = global::Activities.StageManager.GetInstance().GetBestScore(stageId);
						p.IsUnlocked = global::Activities.StageManager.GetInstance().IsStageUnlocked(stageId);
						p.Refresh();
						break;
					}
				}
				// The detail panel is refreshed only when the changed stage is the selected one,
				// while the common info is refreshed for any stage in the chapter.
				if (currentSubchapter == stageId)
					NotifyCurrentSubchapter();
				NotifyCommonInfo();
			}
		}

		public bool IsMultiplayerAvailable()
		{
			// Besides a multiplayer-enabled, unlocked stage, this needs either a world that is not
			// the wait room, or a room kind equal to PlayerRole.c.
			return IsSubchapterMultiplayer() && global::Activities.StageManager.GetInstance().IsStageUnlocked(CurrentSubchapter()) && (global::Gameplay.WorldBase.Current().WorldType() != Metadata.WorldType.WaitRoom || global::Gameplay.RoomState.GetInstance().GetRoomKind() == global::Gameplay.PlayerRole.c);
		}
		public int GetEnergyCost()
		{
			// Energy required to enter the selected subchapter, as reported by the stage manager.
			return global::Activities.StageManager.GetInstance().GetEnergyNeeded(CurrentSubchapter());
		}
		public bool CanEnterSubchapter()
		{
			// Same unlock and world/room test as IsMultiplayerAvailable, without the
			// multiplayer-template requirement.
			return global::Activities.StageManager.GetInstance().IsStageUnlocked(CurrentSubchapter()) && (global::Gameplay.WorldBase.Current().WorldType() != Metadata.WorldType.WaitRoom || global::Gameplay.RoomState.GetInstance().GetRoomKind() == global::Gameplay.PlayerRole.c);
		}

		public void ShowPlayerMenu(long playerId, Gender gender, string name)
		{
			var ctrl = UIControllerManager.GetUIController<global::ListItems.PlayerMenuController>("UIPlayerMenuController");
			ctrl.ShowPlayerMenu(playerId, gender, name);
		}
		public int GetRemainingEnergy()
		{
			// Returns the stage manager's GetMaxEnergy value.
			return global::Activities.StageManager.GetInstance().GetMaxEnergy();
		}

        public void StartSubchapter(bool needCheckLimit)
		{
			UnityEngine.Debug.Log("*******OnClickStart*******");

            // needCheckLimit is recomputed from the template's allow_multiplayer flag, so the
            // value passed in is overwritten; a missing template gives false.
            var subchapter = global::Activities.StageManager.GetInstance().GetSubChapterTemplate(currentSubchapter);
            needCheckLimit = subchapter != null && subchapter.allow_multiplayer;

            // The guide event name carries the stage id, e.g. "StartSubchapter1203" for subchapter
            // 1203.
            global::Gameplay.PlayerGuideManager.Instance().TryTriggerEvent("StartSubchapter" + currentSubchapter);
            // When the tutorial check returns true, nothing is started here.
            if (!global::Activities.TutorialManager.Instance().CheckStarNormalStart(currentSubchapter))
            {
                if (global::Gameplay.WorldBase.Current().WorldType() == Metadata.WorldType.RoleCreateRoom)
                {
                    // In the role-creation world the stage starts in the first wait-room scene, so
                    // GetWaitRoomScenes must return at least one entry.
                    global::Activities.StageManager.GetInstance().StartStage(currentSubchapter, needCheckLimit, global::Gameplay.RoomState.GetInstance().GetWaitRoomScenes()[0].id, global::Activities.StageManager.GetInstance().GetHallType(currentSubchapter));
                }
                else
                {
                    global::Activities.StageManager.GetInstance().SwitchSubChapter(currentSubchapter, needCheckLimit, false);
                    // chapterRoot is dereferenced without a check, so this branch needs an
                    // attached view.
                    chapterRoot.ShowAll(false);
                }
            }
		}
        public void ClearState()
        {
        }
		public void OpenRank()
		{
			// Opens the personal stage-point ranking and hides the chapter view only if the rank
			// controller was found.
			var dlg = global::UIControllerManager.GetUIController<global::ListItems.RankController>("UIRankController");
			if (dlg != null)
			{
				dlg.ShowRank(true, global::ListItems.RankManager.RankTable.PersonalStagePoint);
				HideAll();
			}
		}

		public void RequestRank(bool is_elite)
		{
			// Stored before sending so that OnStageRankReceived can discard replies of the other
			// rank type.
			isEliteRank = is_elite;
			var p = new LANRAREL.StageGetRank();
			p.stageid = currentSubchapter;
			p.roleid = global::Gameplay.LocalPlayer.GetInstance().GetId();
			p.rank_type = isEliteRank ? (byte)2 : (byte)1;
			p.serverid = global::Gameplay.NetworkSession.Instance().ProfileIndex();
			UnityEngine.Debug.Log("Send get rank:stage:" + p.stageid + ", roleid:" + p.roleid + ",rank_type:" + p.rank_type + ",subserver:" + p.serverid);
			global::Gameplay.ProtocolSender.SendProtocol(p);
		}

        public void ShowAddEnergy()
        {
            global::DanceGame.DialogManager.Instance().GetUI(typeof(UIChapterRoot), new System.Action<UnityEngine.Component>(OnAddEnergyRootShown));
        }
		public void AddEnergyItems()
		{
			// Requests one unit of the configured energy item.
			var config = Config.Item<ChapterConfig>();
			var itemid = config.energy_items;
			global::DanceGame.RequestSender.SendStageAddPoint(itemid, 1);
		}
        public Metadata.SubChapterTemplate.BadgeType[] GetBadges(int evaluationRank, out string rankName)
        {
            // An empty or missing condition text shows as "--".
            rankName = global::Activities.StageManager.GetInstance().GetConditionText(currentSubchapter, evaluationRank);
            if (string.IsNullOrEmpty(rankName))
            {
                rankName = "--";
            }
            var subChapterTemp = global::Activities.StageManager.GetInstance().GetSubChapterTemplate(currentSubchapter);
            // Returns the template's badges only for an in-range grade index. Example: with three
            // grades, evaluationRank 3 or -1 falls through to three None badges.
            if (evaluationRank >= 0 && subChapterTemp != null && subChapterTemp.grades.Length > evaluationRank)
            {
                return subChapterTemp.grades[evaluationRank].badges;
            }
            return new Metadata.SubChapterTemplate.BadgeType[] { SubChapterTemplate.BadgeType.None, SubChapterTemplate.BadgeType.None, SubChapterTemplate.BadgeType.None };
        }

        public int GetBadgeCount(Metadata.SubChapterTemplate.BadgeType badge)
        {
            return global::Activities.StageManager.GetInstance().GetBadgeCount(badge);
        }

		public long GetSecondsToNextHour()
		{
			// Time left in the current hour of server time. Example: at 7205, 7205 % 3600 = 5,
			// giving 3594; exactly on the hour it gives 3599.
			var i = Game.Instance.CurrentTimeServer % 3600;
			return 3599 - i;
		}
		public void GetEnergyPrice(out int price, out Metadata.MoneyType moneyType)
		{
			var config = Config.Item<ChapterConfig>();
			var shopItem = Shop.FindItemInShop(config.energy_items);
			// An energy item not found in the shop reports price 0 in MoneyType.R.
			if (shopItem == null)
			{
				price = 0;
				moneyType = MoneyType.R;
			}
			else
			{
				price = shopItem.Price1;
				moneyType = shopItem.MoneyType;
			}
		}
		public int GetRequiredCount()
		{
			// The stage point value is truncated to int.
			return (int)global::Activities.StageManager.GetInstance().GetStagePoint();
		}
		public long GetCountdown()
		{
			// Returns the stage manager's total score.
			return global::Activities.StageManager.GetInstance().GetTotalScore();
		}
		public string GetSubchapterTitle()
		{
			var stageTemple = global::Activities.StageManager.GetInstance().GetSubChapterTemplate(currentSubchapter);
			var chapterName = global::Activities.StageManager.GetInstance().GetStageTitle(currentSubchapter);
			if (stageTemple != null)
			{
				// Title and template name are joined by two spaces; a missing template shows "not
				// exist id" followed by the id instead of the name.
				return chapterName + "  " + stageTemple.name;
			}
			else
			{
				return chapterName + "  " + "not exist id " + currentSubchapter;
			}
		}

		public string GetSubchapterIndexText()
		{
			// The stage index is shifted by one for display, so index 0 shows as "1".
			var sub = global::Activities.StageManager.GetInstance().GetStageIndex(currentSubchapter) + 1;
			var name = sub.ToString();
			return name;
		}

		public string GetChapterTitle()
		{
			var stageTemple = global::Activities.StageManager.GetInstance().GetChapterTemplate(currentChapter);
			var chapterName = global::Activities.StageManager.GetInstance().GetChapterName(currentChapter);
			if (stageTemple != null)
			{
				return chapterName + "  " + stageTemple.name;
			}
			else
			{
				return chapterName + "  " + "not exist id " + currentChapter;
			}
		}
		public string GetProgressPercent()
		{
			// Cleared badge weight over total weight for every substage of the current chapter.
			// Example: 2 of 3 gives 66.67, which "F0" formats as "67%". A chapter with zero total
			// weight shows "0%".
			float sumFrag = 0;
			int sumMax = 0;
			foreach (var id in global::Activities.StageManager.GetInstance().EnumerateSubStageIds(currentChapter, false, false))
			{
				sumFrag += global::Activities.StageManager.GetInstance().GetClearedBadgeWeight(id);
				sumMax += global::Activities.StageManager.GetInstance().GetTotalBadgeWeight(id);
			}
			if (sumMax == 0)
			{
				return "0%";
			}
			else
			{
				return (sumFrag * 100 / sumMax).ToString("F0") + "%";
			}
		}
		public bool IsChapterComplete()
		{
			// A chapter with no substages, or with no badge weight outstanding, counts as
			// complete.
			foreach (var id in global::Activities.StageManager.GetInstance().EnumerateSubStageIds(currentChapter, false, false))
			{
				if (global::Activities.StageManager.GetInstance().GetClearedBadgeWeight(id) != global::Activities.StageManager.GetInstance().GetTotalBadgeWeight(id))
				{
					return false;
				}
			}
			return true;
		}

		public float GetProgressRatio()
		{
			float sumFrag = 0;
			int sumMax = 0;
			foreach (var id in global::Activities.StageManager.GetInstance().EnumerateSubStageIds(currentChapter, false, false))
			{
				sumFrag += global::Activities.StageManager.GetInstance().GetClearedBadgeWeight(id);
				sumMax += global::Activities.StageManager.GetInstance().GetTotalBadgeWeight(id);
			}
			// Unlike GetProgressPercent, zero total weight returns 1 here, a full ratio.
			if (sumMax == 0)
			{
				return 1;
			}
			else
			{
				return sumFrag / sumMax;
			}
		}
		public bool IsSubchapterMultiplayer()
		{
			var sub = global::Activities.StageManager.GetInstance().GetSubChapterTemplate(currentSubchapter);
			return sub != null && sub.allow_multiplayer;
		}
		public int GetStageCount()
		{
			// Counts the stage-reward records that LoadProvocateEntries also reads for the current
			// subchapter.
			return global::Activities.StageManager.GetInstance().GetStageRewards(currentSubchapter).Count;
		}

		public int GetAwardMoney()
		{
			var sub = global::Activities.StageManager.GetInstance().GetSubChapterTemplate(currentSubchapter);
			if (sub != null)
			{
				return sub.award_money;
			}
			return 0;
		}

		public int GetAwardExp()
		{
			var sub = global::Activities.StageManager.GetInstance().GetSubChapterTemplate(currentSubchapter);
			if (sub != null)
			{
				return sub.award_exp;
			}
			return 0;
		}

		public global::ListItems.AwardItemData3[] GetAwardItems()
		{
			var sub = global::Activities.StageManager.GetInstance().GetSubChapterTemplate(currentSubchapter);
			if (sub != null)
			{
				var am = new List<global::ListItems.AwardItemData3>();
				var config = Config.Item<ItemBagConfig>();
				// award_items, award_life and award_count are read at the same index, so they are
				// paired by position. Ids that do not resolve to an IvtrItemTemplate are skipped.
				for (int i = 0; i < sub.award_items.Length; i++)
				{
					var item = Template.GetValue(sub.award_items[i]) as IvtrItemTemplate;
					if (item != null)
					{
						var unused = false;
						am.Add(new global::ListItems.AwardItemData3()
						{
							// An award_life of 0 passes 0 as the end time; otherwise the end is
							// now plus the life. A null award_count array makes every count 1.
							IconName = item.boy_icon_name,
							ItemName = item.name,
							TimeLimitText = global::App.Layout.TimeFormatter.FormatCountdown(sub.award_life[i] == 0 ? 0 : Game.Instance.CurrentTimeServer + sub.award_life[i], Game.Instance.CurrentTimeServer, config.forever, config.day, config.hour, config.minute, config.second, config.outofdate, ref unused),
							ItemCount = sub.award_count == null ? 1 : sub.award_count[i],
							NameColor = global::App.Layout.ColorHelper.ToColor(item.name_color)
						});
					}
				}
				return am.ToArray();
			}
			return new global::ListItems.AwardItemData3[0];
		}

        public void SelectSubchapterDelayed(int subchapterIndex, float time)
        {
            // Sets currentSubchapter directly inside the view callback, bypassing SetSubchapter,
            // so no rank request or list reload happens.
            global::DanceGame.DialogManager.Instance().GetUI(typeof(UIChapterRoot), (uielement) =>
                {
                    currentSubchapter = subchapterIndex;
                    chapterRoot.ShowSubchapterCondition(time);
                });
        }

		private void LoadProvocateEntries()
		{
			// Rebuilds the challenge records of the current subchapter from its stage rewards and
			// tells the view.
			var contents = global::Activities.StageManager.GetInstance().GetStageRewards(currentSubchapter);
			provocateEntries.Clear();

			foreach (var p in contents)
			{
				provocateEntries.Add(new ProvocateRecord {
					Content = p.challengeName,
					Time = p.challengeTime
				});
			}
			NotifyProvocateList();
		}
		private void SelectLatestSection()
		{
			// Picks the last id the enumeration yields, or -1 when it yields none.
			var current = -1;
			foreach (var p in global::Activities.StageManager.GetInstance().EnumerateStageIds(false, true))
			{
				current = p;
			}
			currentSection = current;
		}
		private int LoadStageEntries()
		{
			int firstLock = -1;
			int firstAvailable = -1;
			bool availableExist = false;
			// Rebuilds one entry per chapter of the current section and returns the default
			// chapter id, or -1 for an empty section.
			stageEntries.Clear();
			foreach (var subchapterId in global::Activities.StageManager.GetInstance().EnumerateChapterIds(currentSection, false, false))
			{
				// The first chapter listed is the default. It is replaced by the last chapter that
				// is unlocked but still has uncleared substages.
				if (firstLock < 0)
					firstLock = subchapterId;
				if (global::Activities.StageManager.GetInstance().IsChapterUnlocked(subchapterId) && !global::Activities.StageManager.GetInstance().AreSubStagesCleared(subchapterId, false))
				{
					firstAvailable = subchapterId;
					availableExist = true;
				}
                var chapter = global::Activities.StageManager.GetInstance().GetChapterTemplate(subchapterId);
				stageEntries.Add(new StageEntry {
					Id = subchapterId,
					Name = chapter == null ? subchapterId.ToString() : chapter.name,
					CoverPath = chapter == null ? subchapterId.ToString() : chapter.cover_path,
					IsCompleted = global::Activities.StageManager.GetInstance().AreSubStagesCleared(subchapterId, false),
					IsLocked = !global::Activities.StageManager.GetInstance().IsChapterUnlocked(subchapterId),
					Description = global::Activities.StageManager.GetInstance().GetChapterName(subchapterId),
					OpenLowestLevel = global::Activities.StageManager.GetInstance().GetSubChapterTemplate(global::Activities.StageManager.GetInstance().GetSubStageId(subchapterId, 0, false)).open_lowest_level
				});
			}
			if (availableExist && firstAvailable >= 0)
			{
				firstLock = firstAvailable;
			}
			NotifyStageList();
			return firstLock;
		}

		private int LoadSubchapterEntries()
		{
			// Rebuilds one entry per substage of the current chapter and returns the default
			// subchapter id, or -1 when the chapter has none.
			SubchapterEntry firstLock = null, firstValid = null;
			bool allComplete = false;
			subchapterEntries.Clear();
			foreach (var stageId in global::Activities.StageManager.GetInstance().EnumerateSubStageIds(currentChapter, false, false))
			{
				var stageInfo = global::Activities.StageManager.GetInstance().GetSubChapterTemplate(stageId);
                var music = stageInfo == null ? null : Template.GetValue(stageInfo.musicId) as MusicTemplate;
				var p = new SubchapterEntry
				{
					Id = stageId,
                    Name = stageInfo == null ? stageId.ToString() : stageInfo.name,
					IsUnlocked = global::Activities.StageManager.GetInstance().IsStageUnlocked(stageId),
					Price = global::Activities.StageManager.GetInstance().GetBestScore(stageId),
					Grade = global::Activities.StageManager.GetInstance().GetStageGrade(stageId),
					Badges = global::Activities.StageManager.GetInstance().GetGradeBadges(stageId, global::Activities.StageManager.GetInstance().GetStageGrade(stageId), 3),
					Summary = global::Activities.StageManager.GetInstance().GetStageTitle(stageId),
					MusicName = music == null ? "----" : music.musicName,
					Bpm = music == null ? "0" : UnityEngine.Mathf.Ceil(music.bpm).ToString(),
					Artist = music == null ? "--" : music.artist,
					Icon = music == null ? string.Empty : music.icon,
					Difficulty = music == null ? 1 : music.difficultyLev,
					GameModeName = global::DanceGame.ModeVisualCatalog.Instance().GetName(stageInfo == null ? GameMode.StarNormal : stageInfo.game_mode)
				};

				if (firstLock == null)
					firstLock = p;

				// firstValid ends up as the last unlocked substage; allComplete is set when any
				// substage is not unlocked, so the default moves to firstValid only in that case.
				if (global::Activities.StageManager.GetInstance().IsStageUnlocked(stageId))
				{
					firstValid = p;
                }
                else
                {
                    allComplete = true;
                }

				subchapterEntries.Add(p);
			}

            if (firstValid != null && allComplete)
            {
                firstLock = firstValid;
            }

            // The default entry is marked pending-play when it has no grade yet;
            // OnStageStateChanged can clear the mark later.
            if (firstLock != null && !global::Activities.StageManager.GetInstance().HasGrade(firstLock.Id))
            {
                firstLock.IsPendingPlay = true;
            }

            NotifySubStageList();
            return firstLock != null ? firstLock.Id : -1;
        }
		/// <summary>
		/// Like the other Notify helpers, this only forwards to the view when one is attached.
		/// </summary>
		private void NotifySubStageList()
		{
			if (chapterRoot != null)
			{
				chapterRoot.UpdateSubStageList();
			}
		}
		private void NotifyStageList()
		{
			if (chapterRoot != null)
			{
				chapterRoot.UpdateStageList();
			}
		}
		private void NotifyRankList()
		{
			if (chapterRoot != null)
			{
				chapterRoot.UpdateRankList();
			}
		}
		private void NotifyProvocateList()
		{
			if (chapterRoot != null)
			{
				chapterRoot.UpdateProvocateList();
			}
		}
		private void NotifyCommonInfo()
		{
			if (chapterRoot != null)
			{
				chapterRoot.UpdateCommonInfo();
			}
        }
        private void NotifyCurrentChapter()
        {
            if (chapterRoot != null)
            {
                chapterRoot.UpdateCurrentChapterInfo();
            }
        }
        private void NotifyCurrentSubchapter()
        {
            if (chapterRoot != null)
            {
                chapterRoot.UpdateCurrentSubchapterInfo();
            }
        }
        public void NotifySubchapterInfoExternal()
        {
            // Public counterpart of the helpers above, so other code can ask the view to refresh
            // subchapter info.
            if (null != chapterRoot)
            {
                chapterRoot.UpdateSubchapterInfoByExternal();
            }
        }

        public int CurrentSection
        {
            get { return currentSection; }
        }

        public int CurrentChapter()
        {
            return currentChapter;
        }
        public int CurrentSubchapter()
        {
            return currentSubchapter;
        }
        public List<StageEntry> StageEntries()
        {
            return stageEntries;
        }
        public List<SubchapterEntry> SubchapterEntries()
        {
            return subchapterEntries;
        }
        public List<RankEntry> RankEntries()
        {
            return rankEntries;
        }
        public List<ProvocateRecord> ProvocateEntries()
        {
            return provocateEntries;
        }

        /// <summary>
        /// One entry per chapter of the current section, built by LoadStageEntries.
        /// </summary>
        public class StageEntry : global::DanceGame.ListItemData
		{
			public int Id;
			public string Name;
			public string Description;
			public bool IsLocked;
			public bool IsCompleted;
            public string CoverPath;
            public int OpenLowestLevel;
		}

		public class ProvocateRecord : global::DanceGame.ListItemData
		{
			public string Content;
			public DateTime Time;
		}

		/// <summary>
		/// One entry per substage of the current chapter. Price holds the best score, and
		/// RefreshSubchapter updates Grade, Badges, Price and IsUnlocked in place.
		/// </summary>
		public class SubchapterEntry : global::DanceGame.ListItemData
		{
			public int Id;
			public bool IsPendingPlay;
			public bool IsUnlocked;
			public long Price;
			public SubChapterTemplate.BadgeType[] Badges;
			public int Grade;
			public int Difficulty;
            public string Icon;
            public string Summary;
			public string Name;
            public string Bpm;
            public string MusicName;
            public string Artist;
            public string GameModeName;
		}

		/// <summary>
		/// One ranking row from a rank reply; Avatar is replaced when the face photo arrives.
		/// </summary>
		public class RankEntry : global::DanceGame.ListItemData
		{
			public string RoleName;
			public Metadata.Gender Gender;
			public int Rank;
			public int Score;
			public long RoleId;
			public UnityEngine.Texture Avatar;
		}

        /// <summary>
        /// These view callbacks use the chapterRoot field rather than their component argument, so
        /// SetChapterRoot must have run first.
        /// </summary>
        private void OnChapterRootShown(UnityEngine.Component component)
        {
            global::Gameplay.PlayerGuideManager.Instance().TryTriggerEvent("OpenChapter");
            chapterRoot.ShowChapter(true);
        }
        private void OnSubchapterRootShown(UnityEngine.Component component)
        {
            global::Gameplay.PlayerGuideManager.Instance().TryTriggerEvent("OpenSubchapter");
            chapterRoot.ShowSubchapter(true);
            // Replays a finish that arrived while the panel was hidden. OnStageFinished clears the
            // flag if the panel now reports as shown.
            if(restorePending)
            {
                UnityEngine.Debug.Log("Restored finish notify!");
                OnStageFinished(global::Activities.StageManager.GetInstance().GetSession().GetStageId());
            }
        }
        private void OnSubchapterShown(UnityEngine.Component component)
        {
            chapterRoot.ShowSubchapter(true);
        }
        private void OnAddEnergyRootShown(UnityEngine.Component component)
        {
            chapterRoot.ShowAddEnergy();
        }
	}

	/// <summary>
	/// Badge reward shop for normal and elite badges. Its lists are built only when the dialog
	/// opens and afterwards refreshed in place on star-reward events.
	/// </summary>
	public class ChapterShopController : global::ListItems.ControllerBase
	{
		private UIChapterBadgeShopDlg shopDialog;
		private List<BadgeEntry> normalBadges = new List<BadgeEntry>();
		private List<BadgeEntry> eliteBadges = new List<BadgeEntry>();
		/// <summary>
		/// Index of the first unclaimed reward in each list, or -1 when all are claimed; claims are
		/// only requested for that entry.
		/// </summary>
		private int normalNextIndex;
		private int eliteNextIndex;

		public ChapterShopController(string name) : base(name)
		{
			global::Activities.StageManager.GetInstance().AddStarRewardListener(new Action<bool, global::Activities.StageManager.StarReward>(OnBadgeChanged));
		}
		public override void Unsubscribe()
		{
			global::Activities.StageManager.GetInstance().RemoveStarRewardListener(new Action<bool, global::Activities.StageManager.StarReward>(OnBadgeChanged));
		}
		public void SetView(UIChapterBadgeShopDlg v)
		{
			shopDialog = v;
		}

		public void StartRoutine()
		{
            global::DanceGame.DialogManager.Instance().GetUI(typeof(UIChapterBadgeShopDlg), new System.Action<UnityEngine.Component>( OnShopDialogReady ));
		}

		public void TryFetchBadge(Metadata.SubChapterTemplate.BadgeType badge)
		{
			// Picks the elite list for an Elite badge and the normal list for any other type. The
			// request is sent only when the next index is in range and that entry is Avaliable.
			var datas = normalBadges;
			var index = NormalNextIndex();
			if (badge == Metadata.SubChapterTemplate.BadgeType.Elite)
			{
				datas = eliteBadges;
				index = EliteNextIndex();
			}
			if (index >= 0 && index < datas.Count && datas[index].State2 == BadgeEntry.State.Avaliable)
			{
				global::DanceGame.RequestSender.SendStageObtainStarReward(badge, datas[index].ItemId);
			}
		}

		public void OnBadgeChanged(bool elite, global::Activities.StageManager.StarReward reward)
		{
			RefreshBadgeStates();
		}
		public void GetBadgeCounts(out int normal, out int elite)
		{
			normal = global::Activities.StageManager.GetInstance().GetBadgeCount(Metadata.SubChapterTemplate.BadgeType.Normal);
			elite = global::Activities.StageManager.GetInstance().GetBadgeCount(Metadata.SubChapterTemplate.BadgeType.Elite);
		}
		public bool HasAvailableBadge(bool elite)
		{
			// Same test as TryFetchBadge without sending: is the first unclaimed reward of the
			// chosen list claimable now.
			return elite && EliteNextIndex() >= 0 && eliteBadges.Count > EliteNextIndex() && eliteBadges[EliteNextIndex()].State2 == BadgeEntry.State.Avaliable || !elite && NormalNextIndex() >= 0 && normalBadges.Count > NormalNextIndex() && normalBadges[NormalNextIndex()].State2 == BadgeEntry.State.Avaliable;
		}
		private void RefreshBadgeStates()
		{
			// Re-derives each entry's state: claimed gives HasFetched; otherwise a badge count at
			// or above the reward's badgeCount gives Avaliable. Example: 12 owned against 10 is
			// Avaliable, against 15 is NotAvaliable. An entry whose reward is not found keeps its
			// previous state.
			var myNormal = global::Activities.StageManager.GetInstance().GetBadgeCount(Metadata.SubChapterTemplate.BadgeType.Normal);
			var myElite = global::Activities.StageManager.GetInstance().GetBadgeCount(Metadata.SubChapterTemplate.BadgeType.Elite);
			SetNormalNextIndex(-1);
			for (int i = 0; i < normalBadges.Count; i++)
			{
				var data = normalBadges[i];
				var item = global::Activities.StageManager.GetInstance().FindStarReward(data.ItemId, false);
				if (item != null)
				{
					data.State2 = item.isClaimed ? BadgeEntry.State.HasFetched : (myNormal >= item.badgeCount ? BadgeEntry.State.Avaliable : BadgeEntry.State.NotAvaliable);
				}
				// The next index becomes the first entry not yet fetched, matching how
				// BuildBadgeLists sets it.
				if (data.State2 != BadgeEntry.State.HasFetched && NormalNextIndex() < 0)
				{
					SetNormalNextIndex(i);
				}
			}
			SetEliteNextIndex(-1);
			for (int i = 0; i < eliteBadges.Count; i++)
			{
				var data = eliteBadges[i];
				var item = global::Activities.StageManager.GetInstance().FindStarReward(data.ItemId, true);
				if (item != null)
				{
					data.State2 = item.isClaimed ? BadgeEntry.State.HasFetched : (myElite >= item.badgeCount ? BadgeEntry.State.Avaliable : BadgeEntry.State.NotAvaliable);
				}
				if (data.State2 != BadgeEntry.State.HasFetched && EliteNextIndex() < 0)
				{
					SetEliteNextIndex(i);
				}
			}
			UnityEngine.Debug.Log("Next Normal:" + NormalNextIndex() + ",Next Elite:" + EliteNextIndex());
			if (shopDialog != null)
				shopDialog.UpdateUI();
		}
		private void BuildBadgeLists()
		{
			normalBadges.Clear();
			eliteBadges.Clear();
			var myNormal = global::Activities.StageManager.GetInstance().GetBadgeCount(Metadata.SubChapterTemplate.BadgeType.Normal);
			var myElite = global::Activities.StageManager.GetInstance().GetBadgeCount(Metadata.SubChapterTemplate.BadgeType.Elite);
			SetNormalNextIndex(-1);
			foreach (var p in global::Activities.StageManager.GetInstance().EnumerateStarRewards(false, null))
			{
				// The next index is the list position of the first unclaimed reward, taken before
				// the entry is added.
				if (!p.isClaimed && NormalNextIndex() < 0)
				{
					SetNormalNextIndex(normalBadges.Count);
				}
				var item = Template.GetValue(p.itemId) as IvtrItemTemplate;
				normalBadges.Add(new BadgeEntry
				{
					Title = item.name,
					Icon = new global::App.Layout.TextureLoader(item.boy_icon_name),
					State2 = p.isClaimed ? BadgeEntry.State.HasFetched : (myNormal >= p.badgeCount ? BadgeEntry.State.Avaliable : BadgeEntry.State.NotAvaliable),
					ItemId = p.badgeCount,
					Sprite = Shop.mapFromColor2Sprite[global::App.Layout.ColorHelper.ToColor(item.name_color)]
				});
			}
			
			SetEliteNextIndex(-1);
			foreach (var p in global::Activities.StageManager.GetInstance().EnumerateStarRewards(true, null))
			{
				if (!p.isClaimed && EliteNextIndex() < 0)
				{
					SetEliteNextIndex(eliteBadges.Count);
				}
				var item = Template.GetValue(p.itemId) as IvtrItemTemplate;
				eliteBadges.Add(new BadgeEntry
				{
					Title = item.name,
					Icon = new global::App.Layout.TextureLoader(item.boy_icon_name),
					State2 = p.isClaimed ? BadgeEntry.State.HasFetched : (myElite >= p.badgeCount ? BadgeEntry.State.Avaliable : BadgeEntry.State.NotAvaliable),
					ItemId = p.badgeCount,
					BadgeType = Metadata.SubChapterTemplate.BadgeType.Elite,
					Sprite = Shop.mapFromColor2Sprite[global::App.Layout.ColorHelper.ToColor(item.name_color)]
				});
			}
			if (shopDialog != null)
				shopDialog.RefreshUI();
		}

		public List<BadgeEntry> NormalBadges()
		{
			return normalBadges;
		}

		public List<BadgeEntry> EliteBadges()
		{
			return eliteBadges;
		}
		public int NormalNextIndex()
		{
			return normalNextIndex;
		}
		private void SetNormalNextIndex(int inNormal)
		{
			normalNextIndex = inNormal;
		}
		public int EliteNextIndex()
		{
			return eliteNextIndex;
		}
		private void SetEliteNextIndex(int inElite)
		{
			eliteNextIndex = inElite;
		}

		public class BadgeEntry : global::DanceGame.ListItemData
		{
			public string Title;
			public global::App.Layout.TextureLoader Icon;
			public State State2;
			public int ItemId;
			public string Sprite;
			public Metadata.SubChapterTemplate.BadgeType BadgeType;
			/// <summary>
			/// Claim state of one reward, set by BuildBadgeLists and RefreshBadgeStates.
			/// </summary>
			public enum State
			{
				NotAvaliable,
				HasFetched,
				Avaliable
			}
		}

		private void OnShopDialogReady(UnityEngine.Component component)
		{
			// The lists are rebuilt every time the dialog opens, and only then is it shown
			// modally.
			BuildBadgeLists();
			shopDialog.DoModal();
		}
	}
}
