/*
 * Holds UI binders that fill award, reward and inventory item cells with a name, a count, a colour
 * frame and an asynchronously loaded icon, plus a toggle that shows and flips the room mode. It
 * also holds three lazily created singletons: a background music player, an integer id set and a
 * music catalog. The player takes its track data from the catalog, queues ids chosen by world
 * type, and moves to the next track when a polling call sees that playback has passed the track
 * length. The item binders share a rule: a colour present in Shop.mapFromColor2Sprite selects the
 * frame sprite.
 */
using System.Collections.Generic;
using UnityEngine;
using Metadata;
using LANRAREL.Common;
using Activities;
using ActivityControllers;
using ListItems;
using App.Layout;
using DanceGame;

namespace Gameplay
{
    /// <summary>
    /// Binds an award entry to its optional widgets; each widget field may be null and is then
    /// skipped. It owns the TextureLoader it creates and releases it on rebind or in the finalizer.
    /// </summary>
    public class ShopSlotView
    {
        public UILabel NameLabel;
        public UILabel CountLabel;
        public GameObject CountRoot;
        public UISprite ColorFrame;
        public UITexture IconTexture;
        public TextureLoader IconLoader;
        public ShopSlotView() { }
        /// <summary>
        /// Releases the last icon loader, if any, when the view is collected.
        /// </summary>
        ~ShopSlotView()
        {
            if (IconLoader != null)
            {
                IconLoader.Release();
            }
        }
        /// <summary>
        /// 设置图片
        /// </summary>
        public void Bind(AwardEntry entry)
        {

            // Binding order: show and fill the name, set count visibility, start a new icon load,
            // then pick the frame sprite from the entry colour.
            if (NameLabel != null)
            {
                NGUITools.SetActive(NameLabel.gameObject, true);
            }
            if (NameLabel != null)
            {
                NameLabel.text = AwardEntry.GetTitle(entry.Config);
                NameLabel.color = entry.GetColor();
            }
            if (CountRoot != null)
            {
                // The count only appears for stacks larger than one, so a total of 1 hides
                // CountRoot and its label.
                if (entry.GetTotalCount() > 1)
                {
                    ExtendedGameObject.SetActiveDeeply(CountRoot, true);
                    if (CountLabel != null)
                    {
                        CountLabel.gameObject.SetActive(true); CountLabel.text = entry.GetTotalCount().ToString();
                    }
                }
                else
                {
                    ExtendedGameObject.SetActiveDeeply(CountRoot, false);
                    CountLabel.gameObject.SetActive(false);
                }
            }


            if (IconTexture != null)
            {

                if (IconLoader != null)
                {
                    IconLoader.Release();
                }

                // The previous loader was released above, so only the newest loader is kept in
                // IconLoader; the texture is made fully transparent before the new load is
                // applied.
                var temp = new TextureLoader(AwardEntry.GetIconPath(entry.Config));
                this.IconLoader = temp;
                this.IconTexture.alpha = 0;
                // The predicate holds only while temp is still the current IconLoader, so a load
                // from an earlier Bind can be told apart from the latest one.
                temp.ApplyWhenReady(this.IconTexture, () => object.ReferenceEquals(temp, this.IconLoader));
            }
            if (ColorFrame != null)
            {
                // A colour with no entry in the map leaves the frame sprite as it was.
                if (Shop.mapFromColor2Sprite.ContainsKey(entry.GetColor()))
                {
                    string spriteName = Shop.mapFromColor2Sprite[entry.GetColor()];
                    ColorFrame.spriteName = spriteName;
                }
            }
        }
    }
    /// <summary>
    /// Binds a TextStyle value to an item cell: Style supplies the icon loader, FontSize is shown
    /// as the stack count and TextColor picks the frame sprite. The loader comes from the caller,
    /// and this cell does not release it.
    /// </summary>
    public class ItemStackCell
    {
        public UITexture Icon;
        public TextureLoader IconLoader;
        public UILabel CountLabel;
        public GameObject CountBadge;
        public UISprite ColorFrame;
        public GameObject ExtraRoot;
        public ItemStackCell() { }
        public void Bind(TextStyle rewardData)
        {
            if (this.Icon != null)
            {
                // IconLoader is set before the load starts so the ReferenceEquals predicate below
                // is true for this loader and false once a later Bind replaces it.
                this.IconLoader = rewardData.Style;
                TextureLoader temp = rewardData.Style;
                rewardData.Style.ApplyWhenReady(this.Icon, () => object.ReferenceEquals(temp, this.IconLoader));
            }
            // FontSize is used as the count; for example 3 shows "3" with the badge, while 1 or 0
            // hides both.
            if (rewardData.FontSize > 1)
            {
                if (this.CountLabel != null)
                {
                    NGUITools.SetActive(this.CountLabel.gameObject, true);
                    this.CountLabel.text = rewardData.FontSize.ToString();
                }
                if (this.CountBadge != null)
                {
                    NGUITools.SetActive(this.CountBadge.gameObject, true);
                }
            }
            else
            {
                if (this.CountLabel != null)
                {
                    NGUITools.SetActive(this.CountLabel.gameObject, false);
                }
                if (this.CountBadge != null)
                {
                    NGUITools.SetActive(this.CountBadge.gameObject, false);
                }
            }

            // Unlike the other binders, an unmapped colour falls back to a fixed sprite name
            // instead of keeping the old sprite.
            if (Shop.mapFromColor2Sprite.ContainsKey(rewardData.TextColor))
            {
                this.ColorFrame.spriteName = Shop.mapFromColor2Sprite[rewardData.TextColor];
            }
            else
            {
                this.ColorFrame.spriteName = "common_itemColor_01";
            }
        }
    }
    /// <summary>
    /// Binds an inventory item, found by bag index or by template, to name, count, expiry and icon
    /// widgets. Any widget field may be null and is then skipped.
    /// </summary>
    public class ItemInfoView
    {
        public UILabel NameLabel;
        public UILabel CountLabel;
        public GameObject CountRoot;
        public UILabel ExpireLabel;
        public UITexture IconTexture;
        public UILabel ExpireTag;
        public UISprite ExpireBadge;
        public UISprite ColorFrame;
        public TextureLoader IconLoader;
        public GameObject SpareRoot;
        /// <summary>
        /// Counts must be strictly greater than this to be shown; with the default 0, any count of
        /// 1 or more is displayed.
        /// </summary>
        public int CountThreshold;
        public ItemInfoView() { }
        ~ItemInfoView()
        {
            if (IconLoader != null)
            {
                IconLoader.Release();
            }
        }
        /// <summary>
        /// A bag index alone: the template is then taken from the inventory item's BackupTemplate.
        /// </summary>
        public void Bind(int itemId)
        {
            Bind(itemId, null);
        }
        /// <summary>
        /// A template alone: -1 skips the per-slot lookup, so count and expiry are computed across
        /// all bag items with the template id.
        /// </summary>
        public void Bind(Metadata.IvtrItemTemplate itemTemplate)
        {
            Bind(-1, itemTemplate);
        }
        public void Bind(int itemId, Metadata.IvtrItemTemplate itemTemplate)
        {
            if (NameLabel != null)
            {
                NGUITools.SetActive(NameLabel.gameObject, true);
            }
            if (this.ExpireLabel != null)
            {
                NGUITools.SetActive(this.ExpireLabel.gameObject, true);
            }

            // The template lookup goes through Game.Instance.Inventory, while the slot item below
            // comes from GameSingleton.GetZeroTypeBagItems().
            if (itemTemplate == null)
            {
                itemTemplate = Game.Instance.Inventory.GetItemAt(itemId).BackupTemplate;
            }
            IvtrItem item = null;
            // A negative index leaves item null, which switches count and expiry to the by-id
            // aggregates.
            if (itemId >= 0)
            {
                item = GameSingleton.GetZeroTypeBagItems().GetItemAt(itemId);
            }
            if (NameLabel != null)
            {
                NameLabel.text = itemTemplate.name;
                NameLabel.color = ColorHelper.ToColor(itemTemplate.name_color);
            }
            if (CountRoot != null)
            {
                int itemCount = 0;
                if (item != null)
                {
                    itemCount = item.Count;
                }
                else
                {
                    itemCount = Game.Instance.Inventory.CountAvailableById(itemTemplate.id);
                }

                // Example: with CountThreshold 1, a count of 1 hides CountRoot and clears the
                // label, while 2 shows "2".
                if (itemCount > this.CountThreshold)
                {
                    ExtendedGameObject.SetActiveDeeply(CountRoot, true);
                    if (this.CountLabel != null)
                    {
                        this.CountLabel.text = itemCount.ToString();
                    }
                }
                else
                {
                    ExtendedGameObject.SetActiveDeeply(CountRoot, false);
                    if (this.CountLabel != null)
                    {
                        this.CountLabel.text = "";
                    }
                }
            }

            bool valid = false;
            if (this.ExpireLabel != null)
            {
                // With no specific slot the expiry is aggregated over all bag items with this id;
                // an empty result leaves 0.
                int expireDate = 0;
                if (item != null)
                {
                    expireDate = item.ExpireDate;
                }
                else
                {
                    foreach (IvtrItem bagItem in Game.Instance.Inventory.GetBagItemsById(itemTemplate.id))
                    {
                        // An ExpireDate of 0 wins outright and ends the scan; otherwise the latest
                        // date is kept, so dates 100 and 250 give 250, and 100 then 0 gives 0.
                        if (bagItem.ExpireDate == 0)
                        {
                            expireDate = 0;
                            break;
                        }
                        if (bagItem.ExpireDate > expireDate)
                        {
                            expireDate = bagItem.ExpireDate;
                        }
                    }
                }

                Metadata.ItemBagConfig bagConfig = Metadata.Config.Item<Metadata.ItemBagConfig>();
                // FormatCountdown builds the text from the server time and the bag config's unit
                // words, and sets valid through ref; valid then drives the expiry tag and badge
                // below.
                this.ExpireLabel.text = TimeFormatter.FormatCountdown(expireDate, Game.Instance.CurrentTimeServer, bagConfig.forever, bagConfig.day, bagConfig.hour, bagConfig.minute, bagConfig.second, bagConfig.outofdate, ref valid);
            }
            if (IconTexture != null)
            {
                if (IconLoader != null)
                {
                    IconLoader.Release();
                }

                // Same single-current-loader scheme as ShopSlotView: release the old loader, keep
                // the new one, and apply only while it is still current.
                var temp = new TextureLoader(itemTemplate.boy_icon_name);
                IconLoader = temp;
                this.IconTexture.alpha = 0;
                temp.ApplyWhenReady(this.IconTexture, () => object.ReferenceEquals(temp, this.IconLoader));
            }
            if (this.ExpireTag != null)
            {
                // If ExpireLabel is null, valid stays false, so the tag and badge are hidden.
                ExtendedGameObject.SetActiveDeeply(this.ExpireTag.gameObject, valid);
            }
            if (ExpireBadge != null)
            {
                ExtendedGameObject.SetActiveDeeply(ExpireBadge.gameObject, valid);
            }

            if (ColorFrame != null)
            {
                // A name colour with no entry in the map leaves the frame sprite as it was.
                if (Shop.mapFromColor2Sprite.ContainsKey(ColorHelper.ToColor(itemTemplate.name_color)))
                {
                    string spriteName = Shop.mapFromColor2Sprite[ColorHelper.ToColor(itemTemplate.name_color)];
                    this.ColorFrame.spriteName = spriteName;
                }
            }
        }
    }
    /// <summary>
    /// Shows the room mode on two child objects of a clickable parent and asks the waiting room
    /// controller to flip it on click. The displayed state is read from RoomState and is not
    /// changed by the click handler itself.
    /// </summary>
    public class ModeToggle
    {
        private GameObject goParent;
        private GameObject goChecked;
        private GameObject goUnchecked;
        private string[] eventNames;
        /// <summary>
        /// Looks up the two children by name and records only the names that were found; those
        /// names are later passed to UIHelper.SetChildWidgetsEnabled. A null parent leaves the
        /// toggle inert.
        /// </summary>
        public ModeToggle(GameObject goParent, string checkedName, string uncheckedName)
        {
            if (goParent != null)
            {
                this.goParent = goParent;
                Transform tranParent = goParent.transform;
                UIEventListener.Get(goParent).onClick = this.OnClickSpin;
                Transform tran;
                List<string> tempEventNames = new List<string>();
                tran = tranParent.Find(checkedName);
                if (tran != null)
                {
                    this.goChecked = tran.gameObject;
                    tempEventNames.Add(checkedName);
                }
                tran = tranParent.Find(uncheckedName);
                if (tran != null)
                {
                    this.goUnchecked = tran.gameObject;
                    tempEventNames.Add(uncheckedName);
                }
                // Fixed once here, so children added later under the same names are not picked up.
                eventNames = tempEventNames.ToArray();

                Refresh();
            }
        }
        public void Refresh()
        {
            this.SetState(RoomState.GetInstance().GetRoomKind());
        }
        public void SetState(PlayerRole spinSate)
        {
            // The toggle stays enabled when the state is Up or the room kind is anything but
            // Locked; for example, state Down in a Locked room disables it and shows the checked
            // child.
            bool enable = spinSate == PlayerRole.Up || RoomState.GetInstance().GetRoomKind() != PlayerRole.Locked;
            if (goUnchecked != null)
            {
                NGUITools.SetActive(goUnchecked, spinSate == PlayerRole.Up);
            }
            if (goChecked != null)
            {
                NGUITools.SetActive(goChecked, !(spinSate == PlayerRole.Up));
            }
            if (goParent != null)
            {
                UIHelper.SetChildWidgetsEnabled(goParent, enable, eventNames);
            }
        }
        /// <summary>
        /// Flips between Up and Down through the controller: Up becomes Down, and every other kind,
        /// Locked included, becomes Up.
        /// </summary>
        void OnClickSpin(GameObject obj)
        {
            WaitingRoomController uiwrc = UIControllerManager.GetUIController<WaitingRoomController>("UIWaitingRoomController");
            PlayerRole ss = RoomState.GetInstance().GetRoomKind();
            if (ss == PlayerRole.Up)
            {
                uiwrc.OnRoomModeChanged(PlayerRole.Down);
            }
            else
            {
                uiwrc.OnRoomModeChanged(PlayerRole.Up);
            }
        }
    }

    /// <summary>
    /// Background music singleton over the game's AudioSource. It keeps a playlist of track ids, a
    /// current index and a forced next id. CheckTrackEnd must be polled to advance tracks.
    /// </summary>
    class BackgroundMusicPlayer
    {
        private static BackgroundMusicPlayer msInstance = null;
        private AudioSource audioSource;
        /// <summary>
        /// Playlist of music ids appended by AddOrPlayTrack with isInit true; indexed by
        /// musicIndex.
        /// </summary>
        private List<int> musicListInfo;
        private bool pauseFlag;
        /// <summary>
        /// Index into musicListInfo, with -1 meaning no position yet.
        /// </summary>
        private int musicIndex;
        private MusicPlayMode mPlayMode;

        /// <summary>
        /// 0 means no forced track. A non-zero value is played by SetBackgroundMusic instead of the
        /// list entry, unless SequenceLoop clears it first.
        /// </summary>
        private int _nextMusicId = 0;               //控制着下一首歌曲的代码Id

        private MusicInfo currentMusicData;

        private Metadata.BackgroundMusicConfig backMusicSetting = Metadata.Config.Item<Metadata.BackgroundMusicConfig>();

        private BackgroundMusicPlayer()
        {
            this.audioSource = Game.Instance.audio;
            DebugLog.Assert(null != this.audioSource, "_audio should not be null");
            this.mPlayMode = MusicPlayMode.SequenceLoop;
            this.pauseFlag = false;
            this.musicIndex = -1;
            this.musicListInfo = new List<int>();
            _nextMusicId = 0;
        }

        /// <summary>
        /// Queues the ids configured for the current world type (login and role creation share one
        /// list), then plays a random start entry with the saved mute and volume applied. Other
        /// world types add nothing.
        /// </summary>
        public void StartWorldPlaylist()
        {
            switch (WorldBase.Current().WorldType())
            {
                case WorldType.LoginWorld:
                    {
                        foreach (int id in backMusicSetting.loginMusics)
                        {
                            AddOrPlayTrack(id, true);
                        }
                    }
                    break;
                case WorldType.RoleCreateRoom:
                    {
                        foreach (int id in backMusicSetting.loginMusics)
                        {
                            AddOrPlayTrack(id, true);
                        }
                    }
                    break;
                case WorldType.WaitHall:
                    {
                        foreach (int id in backMusicSetting.waitHallMusics)
                        {
                            AddOrPlayTrack(id, true);
                        }
                    }
                    break;
                case WorldType.WaitRoom:
                    {
                        foreach (int id in backMusicSetting.waitRoomMusics)
                        {
                            AddOrPlayTrack(id, true);
                        }
                    }
                    break;
                default:
                    break;
            }
            // The start index comes from the integer Random.Range, whose upper bound is exclusive.
            musicIndex = UnityEngine.Random.Range(0, this.musicListInfo.Count - 1);

            audioSource.mute = SystemSettings.IsMute;
            // Calling with isInit false plays the track and also stores its id as _nextMusicId.
            this.AddOrPlayTrack(this.musicListInfo[musicIndex], false);
            var vol = SystemSettings.IsMute ? 0.0f : SystemSettings.MusicVolume;
            this.SetVolume(vol);
        }

        /// <summary>
        /// 替换背景音乐
        /// </summary>
        public void CheckTrackEnd()
        {
            // 如果是Pause
            if (pauseFlag)
            {
                return;
            }

            // 如果是在战斗，则不播放背景音乐
            if (WorldBase.Current().WorldType() == WorldType.PlayRoom)
            {
                // No track switching happens in PlayRoom worlds, even when the current track has
                // ended.
                return;
            }

            // 循环
            if (audioSource.time >= currentMusicData.musicLength)
            {
                // Reached once playback time passes the configured musicLength of the current
                // track, not when the AudioSource reports it has stopped.
                SetBackgroundMusic();
            }
        }

        /// <summary>
        /// 播放Auido clip
        /// </summary>
        /// <param name="dwFileName"></param>
        private void AddBackgroundMusic(string dwFileName)
        {
            // A null or empty file name is logged and leaves current playback untouched.
            if (string.IsNullOrEmpty(dwFileName))
            {
                DebugLog.LogError("Invalid dwFileName= null");
                return;
            }

            // The configured file name is mapped through DanceDirector to the audio file actually
            // loaded; playback is stopped and rewound only when this mapping yields a name.
            string audioFileName = DanceDirector.GetInstance().ReadDanceTitle(dwFileName);
            if (!string.IsNullOrEmpty(audioFileName))
            {
                this.StopPlayback();
                this.LoadAudioClip(audioFileName);
            }
            else
            {
                DebugLog.LogError("Invalid musicFile= null");
            }
        }

        /// <summary>
        /// With isInit true, only appends the id to the playlist. Otherwise it plays the track,
        /// makes it current and records its id as _nextMusicId, so later replays reuse it. Both
        /// paths clear the pause flag.
        /// </summary>
        public void AddOrPlayTrack(int musicId, bool isInit)
        {
            if (isInit)
            {
                this.musicListInfo.Add(musicId);
            }
            else
            {
                // FindTrack returns the default value for an unknown id, and that value becomes
                // currentMusicData.
                MusicInfo musicData = MusicCatalog.Instance().FindTrack(musicId);
                currentMusicData = musicData;
                this.AddBackgroundMusic(musicData.musicFile);
                _nextMusicId = musicId;
            }
            pauseFlag = false;
        }

        public void SetPaused(bool flag)
        {
            // Acts only on an actual change; unpausing calls Play, which resumes the paused clip.
            if (pauseFlag != flag)
            {
                pauseFlag = flag;
                if (flag)
                {
                    audioSource.Pause();
                }
                else
                {
                    audioSource.Play();
                }
            }
        }

        //播放下一首
        public void NextTrack()
        {
            // Wraps past the end; with three ids, index 2 moves to 0.
            musicIndex++;
            if (musicIndex > this.musicListInfo.Count - 1)
            {
                musicIndex = 0;
            }
            int musicId = this.musicListInfo[musicIndex];
            // _nextMusicId is cleared after the play, so the automatic switch then follows the
            // list index instead of a forced id.
            this.AddOrPlayTrack(musicId, false);
            this._nextMusicId = 0;
        }

        //播放上一首
        public void PreviousTrack()
        {
            // Wraps below zero; with three ids, index 0 moves to 2.
            musicIndex--;
            if (musicIndex < 0)
            {
                musicIndex = this.musicListInfo.Count - 1;
            }
            int musicId = this.musicListInfo[musicIndex];
            this.AddOrPlayTrack(musicId, false);
            this._nextMusicId = 0;

        }

        private void SetBackgroundMusic()
        {
            // An empty playlist stops here, so no index is read.
            if (this.musicListInfo.Count == 0)
            {
                return;
            }
            // The first automatic switch starts at index 0 without advancing.
            if (musicIndex == -1)
            {
                musicIndex = 0;
            }
            else
            {
                switch (mPlayMode)
                {
                    case MusicPlayMode.None:
                        break;
                    case MusicPlayMode.SequenceLoop:// 顺序循环
                        {
                            // Sequence mode drops any forced id and advances cyclically; with
                            // three ids, index 2 becomes 0. In LayBack and None the index stays
                            // put, so the stored id replays the same track.
                            this._nextMusicId = 0;
                            musicIndex = (musicIndex + 1) % this.musicListInfo.Count;
                        }
                        break;
                    case MusicPlayMode.LayBack:// 单曲循环
                    default:
                        break;
                }
            }
            int nextMusicId = 0;
            // A forced id (set by AddOrPlayTrack or ForcedTrackId) takes priority over the list
            // entry.
            if (this._nextMusicId != 0)
            {
                nextMusicId = _nextMusicId;
            }
            else
            {
                nextMusicId = this.musicListInfo[musicIndex];
            }
            this.AddOrPlayTrack(nextMusicId, false);
        }

        /// <summary>
        /// Resets the time to 0 as well, so the next Play starts from the beginning.
        /// </summary>
        public void StopPlayback()
        {
            audioSource.Stop();
            audioSource.time = 0.0f;
        }
        public bool IsPlaying()
        {
            return this.audioSource.isPlaying;
        }
        /// <summary>
        /// Created on first access; the constructor reads Game.Instance.audio, so the first call
        /// must come after the game's AudioSource exists.
        /// </summary>
        public static BackgroundMusicPlayer Instance()
        {
            if (msInstance == null)
            {
                msInstance = new BackgroundMusicPlayer();
            }
            return msInstance;
        }

        /// <summary>
        /// Setting a non-zero id makes the next automatic switch play that id in LayBack or None
        /// mode, or before any index is set.
        /// </summary>
        public int ForcedTrackId
        {
            get { return _nextMusicId; }
            set { _nextMusicId = value; }
        }

        public MusicInfo CurrentTrack
        {
            get { return currentMusicData; }
            set { currentMusicData = value; }
        }

        public MusicPlayMode PlayMode
        {
            get { return this.mPlayMode; }
        }

        public bool IsPaused
        {
            get { return this.pauseFlag; }
        }

        private void LoadAudioClip(string szName)
        {
            Game.TryDownloadMusic(szName, this.AudioLoadedCallback);
        }

        /// <summary>
        /// Runs when Game.TryDownloadMusic delivers the clip; the new clip replaces the old one and
        /// starts playing right away, clearing any pause made during the load.
        /// </summary>
        private void AudioLoadedCallback(AudioClip clip, bool isLocalFile)
        {
            audioSource.Stop();
            audioSource.clip = clip;
            audioSource.Play();

            this.pauseFlag = false;
        }

        public void SetVolume(float volume)
        {
            audioSource.volume = volume;
        }

        public void SetMute(bool mute)
        {
            audioSource.mute = mute;
        }

        public void SetPlayMode(MusicPlayMode playmode)
        {
            this.mPlayMode = playmode;
        }
    }



    /// <summary>
    /// Singleton list of int ids that Add keeps free of repeats.
    /// </summary>
    public class IdSelection
    {
        private List<int> latencyUsers = new List<int>();
        private IdSelection() { latencyUsers.Clear(); }
        private static IdSelection msInstance = null;
        /// <summary>
        /// Adding an id that is already present does nothing.
        /// </summary>
        public void Add(int userId)
        {
            if (!latencyUsers.Contains(userId))
            {
                latencyUsers.Add(userId);
            }
        }
        public void Remove(int userId)
        {
            if (latencyUsers.Contains(userId))
            {
                latencyUsers.Remove(userId);
            }
        }

        /// <summary>
        /// Clears the list and copies IntVec in order; duplicates within IntVec are kept, since
        /// Add's check is bypassed.
        /// </summary>
        public void Replace(IntVector IntVec)
        {
            this.latencyUsers.Clear();
            foreach (int cur in IntVec)
            {
                this.latencyUsers.Add(cur);
            }
        }

        public bool Contains(int userId)
        {
            return this.latencyUsers.Contains(userId);
        }

        public static IdSelection Instance
        {
            get
            {
                if (msInstance == null)
                {
                    msInstance = new IdSelection();
                }
                return msInstance;
            }
        }

        /// <summary>
        /// Returns the live list, not a copy, so changes by the caller alter this set.
        /// </summary>
        public List<int> Ids
        {
            get { return latencyUsers; }
        }
    }

    /// <summary>
    /// Singleton index of music settings by musicId, built once from the six music type lists of
    /// MusicSettingDataSource.Default. Lookups and type checks read this index; FindVariant and
    /// GetTracksOfType go back to the data source.
    /// </summary>
    public class MusicCatalog
    {
        private HallMusicConfig HallMusic = Metadata.Config.Item<HallMusicConfig>();
        private MusicLatencyConfig MusicLatency = Metadata.Config.Item<MusicLatencyConfig>();
        private static MusicCatalog msInstance = null;
        private MusicCatalog() { this.Init(); }
        /// <summary>
        /// Static and filled only by Init, which runs once through the private constructor called
        /// from Instance.
        /// </summary>
        private static Dictionary<int, MusicInfo> MusicSettingDictionary = new Dictionary<int, MusicInfo>();

        private void Init()
        {
            List<MusicInfo> Normal = MusicSettingDataSource.Default.GetWrappedMusicData(MusicType.Normal);
            List<MusicInfo> Star = MusicSettingDataSource.Default.GetWrappedMusicData(MusicType.Star);
            List<MusicInfo> Bubble = MusicSettingDataSource.Default.GetWrappedMusicData(MusicType.Bubble);
            List<MusicInfo> Vos = MusicSettingDataSource.Default.GetWrappedMusicData(MusicType.Vos);
            List<MusicInfo> Tonga = MusicSettingDataSource.Default.GetWrappedMusicData(MusicType.Taiko);
            List<MusicInfo> StarTouch = MusicSettingDataSource.Default.GetWrappedMusicData(MusicType.StarTouch);


            // Each track is indexed before hidden ones are removed from the fetched list, so
            // hidden tracks can still be found by id. Ids must be unique across all six lists,
            // because Dictionary.Add throws on a repeated key.
            for (int i = 0; i < Normal.Count; i++)
            {
                MusicInfo normalData = Normal[i];
                MusicSettingDictionary.Add(normalData.musicId, normalData);
                if (normalData.musicStyle == MusicStyle.Hide)
                {
                    // The decrement offsets the shift from RemoveAt; for [hidden A, B], i goes 0,
                    // -1, then 0 again to reach B.
                    Normal.RemoveAt(i);
                    i -= 1;
                }
            }
            for (int i = 0; i < Star.Count; i++)
            {
                MusicInfo normalData = Star[i];
                MusicSettingDictionary.Add(normalData.musicId, normalData);
                if (normalData.musicStyle == MusicStyle.Hide)
                {
                    Star.RemoveAt(i);
                    i -= 1;
                }
            }
            for (int i = 0; i < Bubble.Count; i++)
            {
                MusicInfo bubbleData = Bubble[i];
                MusicSettingDictionary.Add(bubbleData.musicId, bubbleData);
                if (bubbleData.musicStyle == MusicStyle.Hide)
                {
                    Bubble.RemoveAt(i);
                    i -= 1;
                }
            }
            for (int i = 0; i < Vos.Count; i++)
            {
                MusicInfo vosData = Vos[i];
                MusicSettingDictionary.Add(vosData.musicId, vosData);
                if (vosData.musicStyle == MusicStyle.Hide)
                {
                    Vos.RemoveAt(i);
                    i -= 1;
                }
            }
            for (int i = 0; i < Tonga.Count; i++)
            {
                MusicInfo tongaData = Tonga[i];
                MusicSettingDictionary.Add(tongaData.musicId, tongaData);
                if (tongaData.musicStyle == MusicStyle.Hide)
                {
                    Tonga.RemoveAt(i);
                    i -= 1;
                }
            }
            for (int i = 0; i < StarTouch.Count; i++)
            {
                MusicInfo starTouchData = StarTouch[i];
                MusicSettingDictionary.Add(starTouchData.musicId, starTouchData);
                if (starTouchData.musicStyle == MusicStyle.Hide)
                {
                    StarTouch.RemoveAt(i);
                    i -= 1;
                }
            }
        }
        /// <summary>
        /// 通过MusicID获取一首歌设置
        /// </summary>
        /// <param name="MuiscId"></param>
        /// <returns></returns>
        public MusicInfo FindTrack(int MuiscId)
        {
            // An unknown id leaves the out value at default(MusicInfo), which is returned.
            MusicInfo wrappedMusicData;
            MusicSettingDictionary.TryGetValue(MuiscId, out wrappedMusicData);
            return wrappedMusicData;
        }

        /// <summary>
        /// 判断是否为normal歌曲
        /// </summary>
        public bool IsNormalTrack(int MuiscId)
        {
            // This and the other type checks below return false for an unknown id instead of
            // throwing.
            MusicInfo wrappedMusicData;
            if (!MusicSettingDictionary.TryGetValue(MuiscId, out wrappedMusicData))
            {
                return false;
            }
            return wrappedMusicData.musicType == MusicType.Normal;
        }

        /// <summary>
        /// 判断是否为star歌曲
        /// </summary>
        public bool IsStarTrack(int MuiscId)
        {
            MusicInfo wrappedMusicData;
            if (!MusicSettingDictionary.TryGetValue(MuiscId, out wrappedMusicData))
            {
                return false;
            }
            return wrappedMusicData.musicType == MusicType.Star;
        }

        /// <summary>
        /// 判断是否为bubble歌曲
        /// </summary>
        public bool IsBubbleTrack(int MuiscId)
        {
            MusicInfo wrappedMusicData;
            if (!MusicSettingDictionary.TryGetValue(MuiscId, out wrappedMusicData))
            {
                return false;
            }
            return wrappedMusicData.musicType == MusicType.Bubble;
        }
        /// <summary>
        /// 判断是否为starT歌曲
        /// </summary>
        public bool IsStarTouchTrack(int MuiscId)
        {
            MusicInfo wrappedMusicData;
            if (!MusicSettingDictionary.TryGetValue(MuiscId, out wrappedMusicData))
            {
                return false;
            }
            return wrappedMusicData.musicType == MusicType.StarTouch;
        }

        /// <summary>
        /// 判断是否为vos歌曲
        /// </summary>
        public bool IsVosTrack(int MuiscId)
        {
            MusicInfo wrappedMusicData;
            if (!MusicSettingDictionary.TryGetValue(MuiscId, out wrappedMusicData))
            {
                return false;
            }
            return wrappedMusicData.musicType == MusicType.Vos;
        }

        /// <summary>
        /// 判断是否为tonga歌曲
        /// </summary>
        public bool IsTaikoTrack(int MuiscId)
        {
            MusicInfo wrappedMusicData;
            if (!MusicSettingDictionary.TryGetValue(MuiscId, out wrappedMusicData))
            {
                return false;
            }
            return wrappedMusicData.musicType == MusicType.Taiko;
        }

        /// <summary>
        /// Reports the track's freeMusic flag, or false for an unknown id.
        /// </summary>
        public bool HasFlagS(int MuiscId)
        {
            MusicInfo wrappedMusicData;
            if (!MusicSettingDictionary.TryGetValue(MuiscId, out wrappedMusicData))
            {
                return false;
            }
            return wrappedMusicData.freeMusic;
        }

        /// <summary>
        /// Reports the track's needBuy flag, or false for an unknown id.
        /// </summary>
        public bool HasFlagT(int MuiscId)
        {
            MusicInfo wrappedMusicData;
            if (!MusicSettingDictionary.TryGetValue(MuiscId, out wrappedMusicData))
            {
                return false;
            }
            return wrappedMusicData.needBuy;
        }

        /// <summary>
        /// 通过id和难度获得音乐设定
        /// </summary>
        public MusicInfo FindVariant(int MuiscId,int Diff) {
            //首先尝试获得id对应的音乐
            MusicInfo outWMD = FindTrack(MuiscId);
            //之后通过获得的音乐的模式获得列表
            List<MusicInfo> temp = MusicSettingDataSource.Default.GetWrappedMusicData(outWMD.musicType);
            //在列表中寻找音乐ID相同而且难度相同的
            foreach (MusicInfo cur in temp) {
                // Variants are matched by file name and difficulty within the full list for the
                // base track's type; the first match wins.
                if (cur.musicFile == outWMD.musicFile && cur.DiffLevel == Diff)
                {
                    return cur;
                }
            }

            // No variant with that difficulty returns the default value.
            return default(MusicInfo);
        }

        /// <summary>
        /// 获取音乐补偿设定
        /// </summary>
        /// <returns></returns>
        public MusicLatencyConfig LatencyConfig
        {
            get { return MusicLatency; }
        }

        /// <summary>
        /// Delegates straight to the data source without using the id index.
        /// </summary>
        public List<MusicInfo> GetTracksOfType(MusicType type) {
            return MusicSettingDataSource.Default.GetWrappedMusicData(type);
        }

        /// <summary>
        /// 设置音乐设置的实例
        /// </summary>
        /// <returns></returns>
        public static MusicCatalog Instance()
        {
            // Created on first call, which runs Init and fills the static index.
            if (msInstance == null)
            {
                msInstance = new MusicCatalog();
            }
            return msInstance;
        }
    }
}
