/*
 * Drives the star arena screens: it builds star-set, star, rank and champion lists from
 * ArenaManager data and server replies, and it tracks the current set, the current star and the
 * chosen buffs. The constructor subscribes nine handlers on the arena, stage, photo and buff
 * managers, and Unsubscribe removes exactly those nine. Opening goes IsReady, then ReloadStarSets,
 * then SetCurrentArena. SetCurrentArena calls ReloadStarList and SetCurrentStar, which sends an
 * ArenaGetRank request. The reply comes back through OnArenaRankReceived. Each list change is
 * pushed to the UIStarArenaRoot given through SetArenaRoot, and every refresh helper does nothing
 * until that root is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LANRAREL;
using LANRAREL.Rpcdata;
using Metadata;
using UnityEngine;
using Activities;
using DanceGame;
using ActivityControllers;
using App.Layout;
using Gameplay;

namespace ListItems
{
    
    public class StarArenaController : ControllerBase
    {
        /// <summary>
        /// One row of the star-set list; ReloadStarSets fills SetId, SetName, CoverPath, IsUnlocked
        /// and Level.
        /// </summary>
        public class StarSetEntry
        {
            public int SetId;
            public string SetName;
            public string Level;
            public bool IsLocked;
            public bool IsUnlocked;
            public string CoverPath;
            public int SortOrder;
        }

        /// <summary>
        /// One star inside the current set. ReloadStarList builds these, and OnStarRefreshed
        /// updates Count, RemainingTime, Value and IsActive in place for the current star.
        /// </summary>
        public class StarEntry : ListItemData
        {
            /// <summary>
            /// star模板id
            /// </summary>
            public int StarId;
            public bool IsSelected;
            /// <summary>
            /// Holds the value returned by GetBestScore for the set, not a countdown.
            /// </summary>
            public long RemainingTime;
            public int Count;
            public int Value;
            public bool IsActive;
            public int Difficulty;
            public string IconName;
            public string Hint;
            public string StarName;
            public string Summary;
            public string Bpm;
            public string MusicName;
            public string Artist;
            public string ModeName;
        }

        /// <summary>
        /// One row of the rank board, built from a GArenaRank reply entry.
        /// </summary>
        public class RankEntry : ListItemData
        {
            public string RoleName;
            public Gender Gender;
            public int Rank;
            public int Score;
            public long RoleId;
            /// <summary>
            /// Starts as the gender placeholder texture from PhotoCache; the real face photo is
            /// drawn later through OnFacePhotoLoaded.
            /// </summary>
            public Texture Avatar;
        }

        /// <summary>
        /// Champion of one arena, as received in GetEachArenaChampion_Re.
        /// </summary>
        public class ChampionEntry
        {
            public int ArenaId;
            public long RoleId;
            public string RoleName;
        }

        public enum ArenaSetNumber
        {
            Set1 = 1,
            Set2 = 2,
            Set3 = 3,
            Set4 = 4,
            Set5 = 5,
            Set6 = 6,
            Set7 = 7,
            Set8 = 8,
            /// <summary>
            /// Set9 has no explicit value, so it follows Set8 and equals 9.
            /// </summary>
            Set9,
        }

        #region valuable
        /// <summary>
        /// Decides which rank type is requested and accepted: true means rank_type 2, false means
        /// rank_type 1.
        /// </summary>
        private bool showOverallRank;
        /// <summary>
        /// 当前星盘id
        /// </summary>
        private int currentStarId;
        /// <summary>
        /// 当前星盘集id
        /// </summary>
        private int currentStarSetId;
        /// <summary>
        /// Last id yielded by ArenaManager.GetArenaIds when IsReady ran, or -1 if that sequence was
        /// empty.
        /// </summary>
        private int lastStarSetId;
        /// <summary>
        /// Running cost total of the buffs in selectedBuffs, kept up to date by SelectBuff.
        /// </summary>
        private int buffCost;
        /// <summary>
        /// Running bonus total of the buffs in selectedBuffs, kept up to date by SelectBuff.
        /// </summary>
        private int buffBonus;
        /// <summary>
        /// Set when a round finishes while the star view is hidden; OnStarUiReady replays
        /// SwitchStarMode once the view opens.
        /// </summary>
        private bool pendingModeSwitch;
        /// <summary>
        /// Keyed by the set template id, or by the raw set id when no template exists.
        /// </summary>
        private Dictionary<int, StarSetEntry> starSetMap = new Dictionary<int, StarSetEntry>();
        /// <summary>
        /// At most one buff per buff type. ConfirmSelection passes this map to
        /// BuffManager.SetCardLevels.
        /// </summary>
        private Dictionary<Metadata.BuffSetTemplate.Type, int> selectedBuffs = new Dictionary<Metadata.BuffSetTemplate.Type, int>();
        private List<StarEntry> starList = new List<StarEntry>();
        private List<RankEntry> rankList = new List<RankEntry>();
        private List<ChampionEntry> championList = new List<ChampionEntry>();
        private UIStarArenaRoot arenaRoot;

        #endregion
        #region constructor

        public StarArenaController(string s) : base(s)
        {
            // Each of these subscriptions has a matching removal in Unsubscribe. If that is not
            // called, the managers keep calling into this controller.
            ArenaManager.GetInstance().RoundFinished += this.SwitchStarMode;
            ArenaManager.GetInstance().ScoreChanged += this.OnCommonInfoChanged;
            ArenaManager.GetInstance().RankUpdated += this.OnStarRefreshed;
            ArenaManager.GetInstance().MusicUpdated += this.OnStarRefreshed;
            ArenaManager.GetInstance().TopTableChanged += this.OnTopTableChanged;
            StageManager.GetInstance().AddDataRefreshedListener(this.OnEnergyChanged);
            PhotoCache.Instance.AddFacePhotoHandler(this.OnFacePhotoLoaded);
            BuffManager.GetInstance().AddSelectionChangedListener(this.OnBuffSelectionChanged);
            BuffManager.GetInstance().AddValueChangedListener(this.OnBuffCountDownEnd);

        }

        /// <summary>
        /// Returns the enumerator from DialogManager.EnsureUI for the arena root window.
        /// </summary>
        public override IEnumerator CreateRoutine()
        {
            return DialogManager.Instance().EnsureUI(typeof(UIStarArenaRoot));
        }

        /// <summary>
        /// Until this is called, every Refresh* helper and every IsXShowing query is a no-op or
        /// returns false.
        /// </summary>
        public void SetArenaRoot(UIStarArenaRoot ucomp)
        {
            this.arenaRoot = ucomp;
        }

        public override void Unsubscribe()
        
        
        {
            ArenaManager.GetInstance().RoundFinished -= this.SwitchStarMode;
            ArenaManager.GetInstance().ScoreChanged -= this.OnCommonInfoChanged;
            ArenaManager.GetInstance().RankUpdated -= this.OnStarRefreshed;
            ArenaManager.GetInstance().MusicUpdated -= this.OnStarRefreshed;
            ArenaManager.GetInstance().TopTableChanged -= this.OnTopTableChanged;
            StageManager.GetInstance().RemoveDataRefreshedListener(this.OnEnergyChanged);
            PhotoCache.Instance.RemoveFacePhotoHandler(this.OnFacePhotoLoaded);
            BuffManager.GetInstance().RemoveSelectionChangedListener(this.OnBuffSelectionChanged);
            BuffManager.GetInstance().RemoveValueChangedListener(this.OnBuffCountDownEnd);
        }
        #endregion

        #region public network
        /// <summary>
        /// Accepts a rank reply only when it matches the current set, has retcode 0, and has the
        /// rank type last requested by RequestArenaRank. Any other reply is dropped, so a late
        /// answer for another set or tab cannot overwrite the board.
        /// </summary>
        public void OnArenaRankReceived(ArenaGetRank_Re r)
        {
            if (this.currentStarSetId == r.arenaid && r.retcode == 0) //只处理与当前星盘有关的消息
            {
                if ((this.showOverallRank && r.rank_type == 2) ||
                    (!this.showOverallRank && r.rank_type == 1)) //只处理与当前消息处理类型有关的消息
                {
                    // The list is rebuilt from scratch, so an empty ranks list leaves the board
                    // empty.
                    this.rankList.Clear();
                    for (int i = 0; i < r.ranks.Count; ++i)
                    {
                        GArenaRank rank = r.ranks[i];
                        this.rankList.Add(new RankEntry
                        {
                            RoleName  = rank.rolename.ToString(),
                            Gender    = (Gender) rank.gender,
                            Rank   = rank.rank,
                            Score  = rank.score,
                            RoleId = rank.roleid,
                            Avatar = rank.gender == 0 ? PhotoCache.Instance.boyPhotoTexture : PhotoCache.Instance.girlTexture,
                        });
               
                    }
                    //更新头像

                    foreach (RankEntry urrr in this.rankList)
                        {
                            // Asks for each player's face photo. Photos that arrive later are
                            // drawn by OnFacePhotoLoaded, keyed by role id.
                            PhotoCache.Instance.QueryFacePhoto(Game.Instance.CurServerId, urrr.RoleId, true, false);
                        }
                    
                    this.RefreshRankList();
                }
            }
        }

        public void OnChampionsReceived(GetEachArenaChampion_Re r)
        {
            // Replaces the whole champion list with the reply, whatever set is current.
            this.championList.Clear();
            for (int i = 0; i < r.champions.Count; ++i)
            {
                ArenaChampion champion = r.champions[i];
                this.championList.Add(new ChampionEntry
                {
                    RoleId = champion.roleid,
                    RoleName   = champion.rolename.ToString(),
                    ArenaId   = champion.arenaid
                });
            }
            this.RefreshChampions();
        }
        #endregion


        #region UI
        /// <summary>
        /// Hides every arena panel when a root exists.
        /// </summary>
        public void StartRoutine()
        {
            if (this.arenaRoot != null)
            {
                this.arenaRoot.ShowAll(false);
            }
        }

        /// <summary>
        /// Opens the arena on the first star set. The order matters: IsReady records the last arena
        /// id, BuffManager levels are reset, and the set list is rebuilt before the current set is
        /// chosen. The unlock check runs only after the UI is available, so the tip can close the
        /// arena that was just shown.
        /// </summary>
        public void OpenArena(bool show) //进入竞技场
        {
            this.IsReady();
            BuffManager.GetInstance().ResetLevels();
            //记录存储了上一个星盘id和当前星盘id
            int singleId = this.ReloadStarSets(); //先刷新后关闭界面
            this.SetCurrentArena(singleId); //存储了星盘id

            DialogManager.Instance().GetUI(typeof (UIStarArenaRoot), obj =>
            {
                this.arenaRoot.ShowArena(show);
                // Name returns false when the player's level is below the template's
                // open_lowest_level. In that case the tip is shown with an OK handler that hides
                // the arena again.
                if (!this.Name())
                {
                    this.ShowUnlockTip(true);
                }
            });
        }

        /// <summary>
        /// True only if an arena template exists and LocalPlayer.DisplayLevel is at least its
        /// open_lowest_level. A missing template counts as locked.
        /// </summary>
        public bool Name()
        {
            StarArenaTemplate starsArenaTemplate = ArenaManager.GetInstance().GetArenaTemplate();
            if (starsArenaTemplate != null && LocalPlayer.GetInstance().DisplayLevel() >= starsArenaTemplate.open_lowest_level)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Pops the arena_unlock message, formatted with the required level, or with an empty
        /// string when there is no template. Only when show is true does OK hide the arena through
        /// OnUnlockTipConfirmed.
        /// </summary>
        public void ShowUnlockTip(bool show)
        {
            StarArenaTemplate starsArenaTemplate = ArenaManager.GetInstance().GetArenaTemplate();
            StarCraftConfig starCraftConfig = Config.Item<StarCraftConfig>();
            PopupMessage notice = SysMessageController.Popup(string.Format(starCraftConfig.arena_unlock, starsArenaTemplate == null ? string.Empty : starsArenaTemplate.open_lowest_level.ToString()));
            if (show == true)
            {
                notice.OnOk = new PopupMessage.MessageCallback(OnUnlockTipConfirmed);
            }
            
        }

        /// <summary>
        /// Opens the arena on a given set. A starSetId of 0 or less falls back to the first set
        /// returned by ReloadStarSets, so 0 and -1 behave the same. A locked arena shows only the
        /// tip and changes no state.
        /// </summary>
        public void OpenArenaAt(int starSetId) //快速查看对应星盘并恢复默认
        {
            if (!this.Name())
            {
                this.ShowUnlockTip(false);
                return;
            }
            this.IsReady();
            BuffManager.GetInstance().ResetLevels();
            int singleId = this.ReloadStarSets(); //先刷新后关闭界面
            if (starSetId > 0)
            {
                this.SetCurrentArena(starSetId);
            }
            else
            {
                this.SetCurrentArena(singleId);
            }
            DialogManager.Instance().GetUI(typeof (UIStarArenaRoot), this.OnArenaUiReady);
        }

        /// <summary>
        /// Opens the star view without resetting buff levels. A negative id reloads the sets and
        /// picks the first one. Any id of 0 or more, including 0, is used as given.
        /// </summary>
        public void OpenStarView(int starSetId) //快速查看对应星盘不刷新主界面
        {
            if (!this.Name())
            {
                this.ShowUnlockTip(false);
                return;
            }
            if (starSetId < 0)
            {
                this.IsReady();
                this.SetCurrentArena(this.ReloadStarSets()); //不刷新主界面
            }
            else
            {
                this.SetCurrentArena(starSetId);
            }
            DialogManager.Instance().GetUI(typeof (UIStarArenaRoot), this.OnStarUiReady);
        }

        /// <summary>
        /// Called when a round finishes. If the star view is hidden, the rank request is deferred
        /// through pendingModeSwitch. Otherwise it asks for rank_type 1 when the player has a best
        /// above 0 for the current set, and for rank_type 2 when not.
        /// </summary>
        public void SwitchStarMode(int starId)
        {
            if (!this.IsStarShowing())
            {
                this.pendingModeSwitch = true;
            }
            else
            {
                this.pendingModeSwitch = false;
                if (ArenaManager.GetInstance().GetStarBest(this.currentStarSetId) > 0)
                {
                    this.RequestArenaRank(false);
                }
                else
                {
                    this.RequestArenaRank(true);
                }
            }
        }
        #endregion UI
        #region Model

        /// <summary>
        /// Forwards a loaded face photo to the root by role id; the failed flag is not checked
        /// here.
        /// </summary>
        private void OnFacePhotoLoaded(int star_id, long roleid, Texture2D image, bool failed)
        {
            if (this.arenaRoot != null)
            {
                this.arenaRoot.RefreshPhoto(roleid, image);
            }
        }

        /// <summary>
        /// Walks every arena id only to keep the last one. For ids 3, 5 and 7, lastStarSetId
        /// becomes 7; for none, it becomes -1.
        /// </summary>
        public void IsReady()
        {
            int oldSetId = -1;
            foreach (int ii in ArenaManager.GetInstance().GetArenaIds())
            {
                oldSetId = ii;
            }
            this.lastStarSetId = oldSetId;
        }

        /// <summary>
        /// Changing the set rebuilds the star list, selects its first star (or -1 if it is empty),
        /// and then redraws the set panel.
        /// </summary>
        public void SetCurrentArena(int starSetId)
        {
            this.currentStarSetId = starSetId;
            int ii     = this.ReloadStarList();
            this.SetCurrentStar(ii);
            this.RefreshCurrentStarSetInfo();
        }

        /// <summary>
        /// Picks the rank type the same way as SwitchStarMode, then redraws the star panel and the
        /// buff selection.
        /// </summary>
        public void SetCurrentStar(int starsId)
        {
            this.currentStarId = starsId;
            if (ArenaManager.GetInstance().GetStarBest(this.currentStarSetId) > 0)
            {
                this.RequestArenaRank(false);
            }
            else
            {

                this.RequestArenaRank(true);
            }
            this.RefreshCurrentStarInfo();
            
            
            this.RefreshBuffSelection(); //刷新排行榜中的Tab中的引用flg
        }

        /// <summary>
        /// The flag is stored before sending so that OnArenaRankReceived can filter the reply
        /// against it.
        /// </summary>
        public void RequestArenaRank(bool tag)
        {
            this.showOverallRank = tag;
            ProtocolSender.SendProtocol(new ArenaGetRank
            {
                arenaid     = this.currentStarSetId,
                roleid      = LocalPlayer.GetInstance().GetId(),
                rank_type = this.showOverallRank ? (byte) 2 : (byte) 1,
                serverid = NetworkSession.Instance().ProfileIndex()
            });
        }

        /// <summary>
        /// Waits for the arena root window, then opens its add-energy panel.
        /// </summary>
        public void OpenAddEnergy()
        {
            DialogManager.Instance().GetUI(typeof (UIStarArenaRoot), this.OnEnergyUiReady);
        }

        /// <summary>
        /// Waits for the arena root window, then opens its add-buff panel.
        /// </summary>
        public void OpenAddBuff()
        {
            DialogManager.Instance().GetUI(typeof (UIStarArenaRoot), this.OnBuffUiReady);
        }

        /// <summary>
        /// With no buff car selected, it requests one of the buffcar_items id. Otherwise it
        /// requests the id one above it, for the missing amount. For example, with max 5 and count
        /// 2, it sends id buffcar_items+1 with amount 3.
        /// </summary>
        public void AddBuffCarItem()
        {
            StarCraftConfig starCraftConfig  = Config.Item<StarCraftConfig>();
            int             starthingsId = starCraftConfig.buffcar_items;
            switch (this.GetBuffCarCount())
            {
                case 0:
                    RequestSender.SendAddBuffPoint(starthingsId, 1);
                    break;
                default:
                    RequestSender.SendAddBuffPoint(starthingsId + 1, this.GetBuffCarMax() - this.GetBuffCarCount());
                    break;
            }
        }

        
        //蒙皮的显示与隐藏
        public void ShowArenaOrAll(bool show)
        {
            // false hides every panel; true shows the arena panel. arenaRoot must already be set.
            if (!show)
            {
                this.arenaRoot.ShowAll(false);
            }
            else
            {
                this.arenaRoot.ShowArena(true);
            }
        }

        /// <summary>
        /// 赠送星气
        /// </summary>
        /// <param name="energy"></param>
        public void OnEnergyChanged(int energy)
        {
            // Redraws the shared info bar and restarts the energy countdown.
            this.RefreshCommonInfo();
            if (this.arenaRoot != null)
            {
                this.arenaRoot.RestartEnergyCountDown();
            }
        }

        /// <summary>
        /// 验证BUFF成功外部消息通知
        /// </summary>
        public void UpdateBuffInfo()
        {
            if (null != this.arenaRoot)
            {
                this.arenaRoot.UpdateBuffInfoByExternal();
            }
        }

        /// <summary>
        /// 进入星盘成功
        /// </summary>
        public void UpdateStarInfo()
        {
            if (null != this.arenaRoot)
            {
                this.arenaRoot.UpdateCurrentStarInfo();
            }
        }

        /// <summary>
        /// 进入星盘后刷新数据
        /// </summary>
        /// <param name="starSetId"></param>
        public void OnStarRefreshed(int starSetId)
        {
            // Ignores refreshes for any set other than the current one. For the current star, it
            // copies the latest best, score, percent and active flag from ArenaManager, calls
            // Refresh on that item, and then redraws the star panel and the info bar.
            if (this.currentStarSetId == starSetId)
            {
                foreach (StarEntry star in this.StarList())
                {
                    //starIndex 有些星盘可能同时拥有到强制关系 当前星盘unlock之后，下一个也unlock之后不刷新
                    if (star.StarId == this.currentStarId)
                    {
                        if (star.Count != ArenaManager.GetInstance().GetStarBest(starSetId))
                        {
                            star.Count = ArenaManager.GetInstance().GetStarBest(starSetId);
                        }
                        star.RemainingTime = ArenaManager.GetInstance().GetBestScore(starSetId);
                        star.Value = ArenaManager.GetInstance().GetStarPercent(starSetId);
                        star.IsActive = ArenaManager.GetInstance().IsStarActive(starSetId);
                        star.Refresh();
                        break;
                    }
                    Debug.LogError("*********OnStarRefresh: CurrentStarList error*******");
                }
                this.RefreshCurrentStarInfo();
                this.RefreshCommonInfo();
            }
        }


        /// <summary>
        /// 获取某单个星盘得分
        /// </summary>
        /// <param name="starId"></param>
        public string GetStarInfoText(int starId)
        {
            
            // BuildGradeText is keyed by the current set plus the given star id. A null or empty
            // result is shown as "--".
            string strResult = ArenaManager.GetInstance().BuildGradeText(this.currentStarSetId, starId);
            if (string.IsNullOrEmpty(strResult))
            {
                strResult = "--";
            }
            return strResult;
        }

        public string GetStarName()
        {
            // Looks the template up by the current set id. Without a template, it falls back to
            // the current star id as text.
            StarTemplate starsTemplate = ArenaManager.GetInstance().GetStarTemplate(this.currentStarSetId);
            if (starsTemplate != null)
            {
                return starsTemplate.name;
            }
            return this.currentStarId.ToString();
        }

        /// <summary>
        /// Builds one award entry for each award item of the current set's template. It reads
        /// award_items, award_life and award_count by the same index. Items whose template is not
        /// an IvtrItemTemplate are skipped. No template gives an empty array.
        /// </summary>
        public AwardItemData3[] BuildAwardItems()
        {
            StarTemplate starsTemplate = ArenaManager.GetInstance().GetStarTemplate(this.currentStarSetId);
            if (starsTemplate != null)
            {
                List<AwardItemData3> awards = new List<AwardItemData3>();

                ItemBagConfig itemBagConfig = Config.Item<ItemBagConfig>();
                for (int i = 0; i < starsTemplate.award_items.Length; i++)
                {
                    var awardIvtrItem =  Template.GetValue(starsTemplate.award_items[i]) as IvtrItemTemplate;
                    if (awardIvtrItem != null)
                    {
                        bool isOutOfDate = false;
                        // An award_life of 0 passes 0 as the end time. Otherwise the end time is
                        // server time plus the lifetime, so a life of 3600 ends one hour from now.
                        // A null award_count means a count of 1 for every item.
                        awards.Add(new AwardItemData3()
                            {
                                IconName = awardIvtrItem.boy_icon_name,
                                ItemName = awardIvtrItem.name,
                                TimeLimitText = TimeFormatter.FormatCountdown(starsTemplate.award_life[i] == 0 ? 0 : (Game.Instance.CurrentTimeServer + starsTemplate.award_life[i]), Game.Instance.CurrentTimeServer, itemBagConfig.forever, itemBagConfig.day,
                                                         itemBagConfig.hour, itemBagConfig.minute, itemBagConfig.second, itemBagConfig.outofdate, ref isOutOfDate),
                                ItemCount = starsTemplate.award_count == null ? 1 : starsTemplate.award_count[i],
                                NameColor = ColorHelper.ToColor(awardIvtrItem.name_color)
                                });
                    }
                }
                return awards.ToArray();
            }
            return new AwardItemData3[0];
        }

        /// <summary>
        /// Seconds left in the current server hour. For example, 600 seconds past the hour gives
        /// 3599-600 = 2999, and exactly on the hour gives 3599.
        /// </summary>
        public long GetSecondsUntilHourEnd()
        {
            int ii = (Game.Instance.CurrentTimeServer) % 3600;
            return 3599 - ii;
        }

        public string GetBuffUpdateHint()
        {
            StarCraftConfig starCraftConfig = Config.Item<StarCraftConfig>();
            if (starCraftConfig == null)
            {
                return string.Empty;
            }
            return  starCraftConfig.buff_update_time_hint;
        }

        /// <summary>
        /// Price and currency of the buffcar_items shop entry. If the item is not in the shop, it
        /// reports 0 in MoneyType.R.
        /// </summary>
        public void GetBuffCarPrice(out int buyDiamonds, out Metadata.MoneyType moneyType)
        {
            StarCraftConfig starCraftConfig = Config.Item<StarCraftConfig>();
            ShopItem item = Shop.FindItemInShop(starCraftConfig.buffcar_items);
            if (item == null)
            {
                buyDiamonds = 0;
                moneyType = MoneyType.R;
            }
            else
            {
                buyDiamonds = item.Price1;
                moneyType = item.MoneyType;
            }
        }

        /// <summary>
        /// Same lookup as GetBuffCarPrice, but for buffcar_items+1, the id that AddBuffCarItem uses
        /// once a car is already selected.
        /// </summary>
        public void GetNextBuffCarPrice(out int buyDiamonds, out Metadata.MoneyType moneyType)
        {
            StarCraftConfig starCraftConfig = Config.Item<StarCraftConfig>();
            ShopItem item = Shop.FindItemInShop(starCraftConfig.buffcar_items + 1);
            if (item == null)
            {
                buyDiamonds = 0;
                moneyType = MoneyType.R;
            }
            else
            {
                buyDiamonds = item.Price1;
                moneyType = item.MoneyType;
            }
        }

        /// <summary>
        /// Plain getters from here on forward the manager's values unchanged; the names do not
        /// always match the source, for example this one returns TotalPercent.
        /// </summary>
        public int GetArenaCount()
        {
            return ArenaManager.GetInstance().TotalPercent;
        }

        public int GetChallengeCount()
        {
            return (int)StageManager.GetInstance().GetStagePoint();
        }

        public int GetRemainingChallenges()
        {
            return StageManager.GetInstance().GetMaxEnergy();
        }

        public int GetBuffCarCount()
        {
            return BuffManager.GetInstance().GetSelectedCard();
        }

        public int GetBuffCarMax()
        {
            return BuffManager.GetInstance().GetMaxCardCount();
        }

        public long GetRefreshTime()
        {
            return ArenaManager.GetInstance().TotalScore;
        }

        public int GetStarSetLevel()
        {
            return ArenaManager.GetInstance().GetEnergyNeeded(this.currentStarSetId);
        }

        /// <summary>
        /// Keeps one buff per type and updates buffCost and buffBonus as deltas. A buff id already
        /// chosen under any type is ignored. Replacing a type's buff of cost 10 with one of cost 15
        /// raises buffCost by 5.
        /// </summary>
        public void SelectBuff(int buffId, BuffSetTemplate.Type type)
        {
            //判断buffId本来是否已经存在 存在则直接return
            if (selectedBuffs.ContainsValue(buffId))
            {
                return;
            }
            
            int oldBuff;
            if (selectedBuffs.TryGetValue(type, out oldBuff))
            {
                buffCost -= BuffManager.GetInstance().GetCardCost(oldBuff);
                buffBonus -= BuffManager.GetInstance().GetCardBonus(oldBuff);
            }
            // Remove comes before Add because Dictionary.Add throws if the key is still present.
            selectedBuffs.Remove(type);
            selectedBuffs.Add(type, buffId);
            buffCost = buffCost + BuffManager.GetInstance().GetCardCost(buffId);
            buffBonus = buffBonus + BuffManager.GetInstance().GetCardBonus(buffId);
            this.RefreshCurrentBuffSelection();
        }

        

        public string GetCurrentBuffText()
        {
            return BuffManager.GetInstance().GetBuffCostHint();
        }

        public string GetBuffCostHint()
        {
            StarCraftConfig starCraftConfig = Config.Item<StarCraftConfig>();
            if (starCraftConfig == null)
            {
                return string.Empty;
            }
            // Fills the %buffcost% placeholder with the running cost total.
            return starCraftConfig.buff_cost_hint.Replace("%buffcost%", this.buffCost.ToString());
        }

        public int GetBuffSlots()
        {
            return BuffManager.GetInstance().GetTotalBonus();
        }

        public int GetTotalBuffValue()
        {
            return buffBonus;
        }

        /// <summary>
        /// Hands the clicked rank row's role to the player menu controller.
        /// </summary>
        public void OpenPlayerMenu(long roleID, Gender roleGender, string roleName)
        {
            PlayerMenuController playerMenu = UIControllerManager.GetUIController<PlayerMenuController>("UIPlayerMenuController");
            playerMenu.ShowPlayerMenu(roleID, roleGender, roleName);
        }

        /// <summary>
        /// 点击进入游戏后返回处理
        /// </summary>
        public void ConfirmSelection(bool isMultyPlay)
        {
            //单挑模式下继续跳入到gamewait场景后快速打开上一次的界面
            StarTemplate star = ArenaManager.GetInstance().GetStarTemplate(this.currentStarSetId);
            // The isMultyPlay argument is overwritten here and its passed value is never read; the
            // template's allow_multiplayer flag replaces it.
            isMultyPlay = star != null && star.allow_multiplayer;
            // Continues only when the tutorial check returns false. BuffManager then receives the
            // chosen buffs before the arena is entered.
            if (!TutorialManager.Instance().CheckStarNormalStart(null))
            {
                BuffManager.GetInstance().SetCardLevels(selectedBuffs);
                if (WorldBase.Current().WorldType() == WorldType.RoleCreateRoom)
                {
                    // In the role-create room, it enters the arena directly with the first
                    // wait-room scene id. Anywhere else, it opens the wait room and hides the
                    // arena UI.
                    ArenaManager.GetInstance().EnterArena(this.currentStarSetId, RoomState.GetInstance().GetWaitRoomScenes()[0].id, ArenaManager.GetInstance().GetHallType(this.currentStarSetId)); //快速匹配的时候开始星盘
                }
                else
                {
                    ArenaManager.GetInstance().OpenWaitRoom(this.currentStarSetId);
                    this.arenaRoot.ShowAll(false);
                }
            }
        }

        /// <summary>
        /// 开始游戏
        /// </summary>
        /// <param name="starsId"></param>
        public void OpenStarDetail(int starsId)
        {
            // Switches to the given set and then shows the star view once the root is available.
            this.SetCurrentArena(starsId);
            DialogManager.Instance().GetUI(typeof (UIStarArenaRoot), this.OnStarDetailUiReady);
        }

        /// <summary>
        /// Fills %updatetime% with the date, one day before, from the updatetime field of star
        /// template 1, in yyyy-MM-dd form. A missing template or an unparsable value throws inside
        /// the try, and then an empty string is returned.
        /// </summary>
        public string GetUpdateTimeHint()
        {
            StarCraftConfig starCraftConfig = Config.Item<StarCraftConfig>();
            if (starCraftConfig == null)
            {
                return string.Empty;
            }
            string i = starCraftConfig.arena_update_time_hint;
            StarTemplate starsTemplate = ArenaManager.GetInstance().GetStarTemplate(1);
            try
            {
                DateTime endTime = DateTime.Parse(starsTemplate.updatetime);
                i = i.Replace("%updatetime%", endTime.AddDays(-1.0).ToString("yyyy-MM-dd"));
            }
            catch
            {
                Debug.Log("*****Error when parsing updatetime: " + (starsTemplate == null ? "null" : starsTemplate.updatetime));
                return string.Empty;
            }
            return i;
        }

        public bool CanEnterArena()
        {
            // True outside the wait room. Inside it, true only when the room kind equals
            // PlayerRole.c.
            return WorldBase.Current().WorldType() != WorldType.WaitRoom || RoomState.GetInstance().GetRoomKind() == PlayerRole.c; //等待房间 并且队伍需要满员才会有星盘集组队 看来不满员还是可能进行真实PK
        }

        /// <summary>
        /// 是否可以进行多人对决
        /// </summary>
        public bool IsMultiplayerStarOpen()
        {
            // Requires both the template's multiplayer flag and an active star for the current
            // set.
            return IsMultiplayerStar() && ArenaManager.GetInstance().IsStarActive(this.CurrentArena());
        }

        public bool IsMultiplayerStar()
        {
            StarTemplate star = ArenaManager.GetInstance().GetStarTemplate(this.currentStarSetId);
            return star != null && star.allow_multiplayer;
        }

        public bool IsSinglePlayerStar()
        {
            // An active star for the current set whose template does not allow multiplayer. A
            // missing template counts as not multiplayer.
            return !this.IsMultiplayerStar() && ArenaManager.GetInstance().IsStarActive(this.CurrentArena());
        }


        /// <summary>
        /// 更新选择的BUff的数量
        /// </summary>
        /// <param name="buffSet"></param>
        public void OnBuffCountDownEnd(int buffSet)
        {
            // Redraws the info bar and restarts the buff countdown on the root.
            this.RefreshCommonInfo();
            if (this.arenaRoot != null)
            {
                this.arenaRoot.RestartBuffCountDown();
            }
        }

        /// <summary>
        /// the second request update function
        /// </summary>
        /// <param name="star_rank"></param>
        public void OnBuffSelectionChanged(int star_rank)
        {
            this.RefreshBuffSelection();
        }

        /// <summary>
        /// the second request update function
        /// </summary>
        /// <param name="buff_rank"></param>
        public void OnCommonInfoChanged(int buff_rank)
        {
            this.RefreshCommonInfo();
        }
        #endregion
        #region Update UI

        /// <summary>
        /// 刷新积分排行榜
        /// </summary>
        private void RefreshRankList()
        {
            // The Refresh helpers below each forward to one root update and do nothing while
            // arenaRoot is null.
            if (this.arenaRoot != null)
            {
                this.arenaRoot.UpdateRankList();
            }
        }

        /// <summary>
        /// 刷选冠军
        /// </summary>
        private void RefreshChampions()
        {
            if (this.arenaRoot != null)
            {
                this.arenaRoot.UpdateArenaChampion();
            }
        }

        private void RefreshBuffSelection()
        {
            if (this.arenaRoot != null)
            {
                this.arenaRoot.UpdateBuffSelectionInfo();
            }
        }

        private void RefreshCurrentBuffSelection()
        {
            if (this.arenaRoot != null)
            {
                this.arenaRoot.UpdateCurrentBuffSelectionInfo();
            }
        }

        private void RefreshCommonInfo()
        {
            if (this.arenaRoot != null)
            {
                this.arenaRoot.UpdateCommonInfo();
            }
        }

        /// <summary>
        /// 刷新星盘售卖
        /// </summary>
        private void RefreshCurrentStarInfo()
        {
            if (this.arenaRoot != null)
            {
                this.arenaRoot.UpdateCurrentStarInfo();
            }
        }

        /// <summary>
        /// 刷新当前星盘集
        /// </summary>
        private void RefreshCurrentStarSetInfo()
        {
            if (this.arenaRoot != null)
            {
                this.arenaRoot.UpdateCurrentStarSetInfo();
            }
        }

        /// <summary>
        /// Returns BuffManager's display name for the given card id.
        /// </summary>
        public string GetBuffDescription(int t)
        {
            return BuffManager.GetInstance().GetCardDisplayName(t);
        }

        /// <summary>
        /// 刷新星盘集列表
        /// </summary>
        private int ReloadStarSets()
        {
            // Rebuilds the set map from ArenaManager and returns the first set id it meets, or -1
            // when there are none. A missing template falls back to the raw id for the key, name
            // and cover path.
            int singleId = -1;

            this.starSetMap.Clear();
            foreach (int i in ArenaManager.GetInstance().GetStarSetIds())
            {
                if (singleId < 0)
                {
                    singleId = i;
                }
                StarSetTemplate star = ArenaManager.GetInstance().GetStarSetTemplate(i);
                // Dictionary.Add throws if two sets map to the same key.
                this.starSetMap.Add(star == null ? i : star.id, new StarSetEntry
                {
                    SetId = i,
                    SetName = star == null ? i.ToString() : star.name,
                    CoverPath = star == null ? i.ToString() : star.cover_path,
                    IsUnlocked         = ArenaManager.GetInstance().IsSetComplete(i, false),
                    Level   = ArenaManager.GetInstance().GetStarcraftName(i)
                });
            }
            // Nine sets are expected; any other count is only logged, and the map is still used.
            if (this.starSetMap.Count != 9)
            {
                Debug.Log("*****  ReloadArena Error******");
            }
            this.RefreshArenaList();
            return singleId;
        }

        /// <summary>
        /// this is the second request,refresh the second banch
        /// </summary>
        private void OnTopTableChanged(int star_id)
        {
            // Redraws the rank area when the top table changes.
            if (this.arenaRoot != null)
            {
                this.arenaRoot.UpdateRankUI();
            }
        }

        private void RefreshArenaList()
        {
            if (this.arenaRoot != null)
            {
                this.arenaRoot.UpdateArenaList();
            }
        }

        /// <summary>
        /// 刷新星盘集里面的星盘列表
        /// </summary>
        private int ReloadStarList()
        {
            // Rebuilds the star list for currentStarSetId and returns the first star's id, or -1
            // when the set is empty. Only StarId comes from the enumerated id; every template and
            // stat lookup below is keyed by the current set id.
            StarEntry starInfo = null;

            this.starList.Clear();
            foreach (int ii in ArenaManager.GetInstance().GetStarIdsIn(this.currentStarSetId, false))
            {
                StarTemplate starsTemplate = ArenaManager.GetInstance().GetStarTemplate(this.currentStarSetId);
                MusicTemplate musicTemplate = null;
                if (starsTemplate != null)
                {
                    // Without a star template or music template, the entry shows placeholders:
                    // "----" for the music, "0" for the BPM, "--" for the artist, a blank icon,
                    // difficulty 1, and game mode 10 for the mode name.
                    musicTemplate =  (Template.GetValue(starsTemplate.musicId) as MusicTemplate);
                }
                var si = new StarEntry()
                {
                    StarId = ii,
                    StarName = starsTemplate == null ? ii.ToString() : starsTemplate.name,
                    Summary = ArenaManager.GetInstance().GetSpriteName(this.currentStarSetId),
                    IsActive = ArenaManager.GetInstance().IsStarActive(this.currentStarSetId),
                    RemainingTime = ArenaManager.GetInstance().GetBestScore(this.currentStarSetId),
                    Count = ArenaManager.GetInstance().GetStarBest(this.currentStarSetId),
                    Value = ArenaManager.GetInstance().GetStarPercent(this.currentStarSetId),
                    Hint = ArenaManager.GetInstance().GetStarName(this.currentStarSetId),
                    MusicName = musicTemplate == null ? "----" : musicTemplate.musicName,
                    Bpm = musicTemplate == null ? "0" : Mathf.Ceil(musicTemplate.bpm).ToString(),
                    Artist = musicTemplate == null ? "--" : musicTemplate.artist,
                    IconName = musicTemplate == null ? " " : musicTemplate.icon,
                    Difficulty = musicTemplate == null ? 1 : musicTemplate.difficultyLev, //先缺少一个歌曲难度的基本数据
                    ModeName = ModeVisualCatalog.Instance().GetName((Metadata.GameMode)(starsTemplate == null ? 10 : (int) starsTemplate.game_mode))
                };
                if (starInfo == null)
                {
                    starInfo = si;
                }
                this.starList.Add(si);
            }
            // Exactly one star per set is expected. If the set is empty, starInfo is null and -1
            // is returned.
            if (this.starList.Count != 1 || starInfo == null)
            {
                Debug.LogError("*****  ReloadStarList Error******");
            }
            this.RefreshStarList();

            // SetCurrentArena passes this id straight to SetCurrentStar.
            return starInfo == null ? -1 : starInfo.StarId;
        }

        /// <summary>
        /// 刷新星盘列表
        /// </summary>
        public void RefreshStarList()
        {
            if (this.arenaRoot != null)
            {
                this.arenaRoot.UpdateStarList();
            }
        }

        /// <summary>
        /// 刷新星盘集列表
        /// </summary>
        public void RefreshStarSetList()
        {
            if (this.arenaRoot != null)
            {
                this.arenaRoot.UpdateStarSetList();
            }
        }

        /// <summary>
        /// False while no root is set; otherwise the root's IsShowStar flag.
        /// </summary>
        public bool IsStarShowing()
        {
            return this.arenaRoot == null ? false : this.arenaRoot.IsShowStar;
        }

        public bool IsArenaShowing()
        {
            return this.arenaRoot == null ? false : this.arenaRoot.IsShowArena;
        }

        /// <summary>
        /// The accessors below return the live collections, not copies, so the root sees later
        /// rebuilds and in-place updates.
        /// </summary>
        public List<StarEntry> StarList()
        {
            return this.starList;
        }

        public List<ChampionEntry> ChampionList()
        {
            return this.championList;
        }

        public Dictionary<int, StarSetEntry> ArenaSetMap()
        {
            return this.starSetMap;
        }

        public List<RankEntry> RankList()
        {
            return this.rankList;
        }

        public int CurrentStar()
        {
            return this.currentStarId;
        }

        public int CurrentArena()
        {
            return this.currentStarSetId;
        }

        /// <summary>
        /// Returns the id recorded by IsReady, not the previous current set.
        /// </summary>
        public int LastStar()
        {
            return this.lastStarSetId;
        }

        #endregion
        #region event handles

        /// <summary>
        /// OK on the unlock tip closes the arena that OpenArena showed.
        /// </summary>
        private void OnUnlockTipConfirmed(MessageContext o)
        {
            this.arenaRoot.ShowArena(false);
        }

        private void OnArenaUiReady(Component obj)
        {
            this.arenaRoot.ShowArena(true);
        }

        /// <summary>
        /// Shows the star view, then replays a round-finished event that arrived while it was
        /// hidden.
        /// </summary>
        private void OnStarUiReady(Component obj)
        {
            this.arenaRoot.ShowStar(true);
            if (this.pendingModeSwitch)
            {
                this.SwitchStarMode(ArenaManager.GetInstance().Progress.ArenaId);
            }
        }

        private void OnEnergyUiReady(Component obj)
        {
            this.arenaRoot.ShowAddEnergy();
        }

        private void OnBuffUiReady(Component obj)
        {
            this.arenaRoot.ShowAddBuff();
        }

        private void OnStarDetailUiReady(Component obj)
        {
            this.arenaRoot.ShowStar(true);
        }

        #endregion
    }
}
