/*
 * Holds one room's client-side settings in a single lazily created object: room kind, session
 * state, play phase, game mode, difficulty values, scene selections, rate values and per-room
 * lists. Construction runs Initialize, which sets defaults and loads the full play-room and
 * wait-room scene lists and the free-hall game modes from Metadata.Config. LoadHallConfig and
 * LoadWaitRoomConfig then replace the scene arrays, music difficulty limits and hall modes for a
 * given hall kind. Scene lookups by id or index read these arrays, so they reflect whichever load
 * ran last. GetGameMode and the selected-scene accessors check the tutorial, stage, arena and
 * current world before falling back on stored fields.
 */
using System;
using System.Collections.Generic;
using LANRAREL.Rpcdata;
using Metadata;
using UnityEngine;
using Activities;
using App.Layout;

namespace Gameplay
{
    /// <summary>
    /// Mutable room state reached through GetInstance; the private constructor means instances are
    /// only created inside this class.
    /// </summary>
    public class RoomState
    {
        private GameMode gameMode;
        private int selectedSceneIndex;
        private PlayerRole roomKind;
        private TeamData sessionState;
        private RoomMode playPhase;
        private int round;
        private string roomName;
        private string roomTag;
        private GameMode lastGameMode;
        private byte chosenDifficulty;
        private byte defaultDifficulty;
        private int defaultMusicDifficulty;
        private long timeStamp;
        private int stage;
        private int playRoomSceneIndex;
        private int lives;
        private bool isReady;
        private int maxPlayers;
        private Scene[] playRoomScenes;
        private Scene[] waitRoomScenes;
        private GameMode[] hallGameModes;
        private int musicMaxDifficulty;
        private bool isLoaded;
        private int playerLimit;
        private List<int> extraSceneIndexes;
        private List<PlayerDanceScore> danceScores;
        private List<GPair> playerPairs;
        private float speedRate;
        private float scoreRate;
        private float itemRate;
        private float dropRate;
        private List<Buff> buffs;

        /// <summary>
        /// Created on the first GetInstance call and reused by every later call.
        /// </summary>
        private static RoomState instance = null;
        /// <summary>
        /// A value of -1 means no scene index is pending. SetSceneIndex stores an index here while
        /// the current world is a PlayRoom, and GetSelectedSceneIndex moves it into
        /// selectedSceneIndex once the world is of another type.
        /// </summary>
        private int pendingSceneIndex = -1;
        private RoomState()
        {
            // Initialize calls GetAvailableGameModes, which yields nothing while Game.Instance is
            // null; in that case gameMode keeps its default enum value.
            Initialize();
        }

        /// <summary>
        /// Lazily yields the game modes that appear both in ValidGameMode.valid_mode_list and in
        /// the current hall's mode list, in the order of valid_mode_list. Because this is an
        /// iterator, the checks run when it is enumerated, not when it is called. Nothing is
        /// yielded if Game.Instance is null, the hall kind is not one of the four handled, or the
        /// ValidGameMode config or its list is null.
        /// </summary>
        public static IEnumerable<GameMode> GetAvailableGameModes()
        {
            GameMode[] modes = null;
            var modelist = Metadata.Config.Item<GameModeListConfig>();
            if (null == Game.Instance)
                yield break;
            switch(Game.Instance.HallType)
            {
            case HallKind.Free:
                modes = modelist.freeHallGameModes;
                break;
            case HallKind.NewHand:
                modes = modelist.newhandHallGameModes;
                break;
            case HallKind.Normal:
                modes = modelist.normalHallGameModes;
                break;
            case HallKind.PVP:
                modes = modelist.pvpHallGameModes;
                break;
            default:
                yield break;
            }

            var conf = Metadata.Config.Item<ValidGameMode>();
            if (conf != null && conf.valid_mode_list != null)
            {
                // Copying into a new list lets the two star modes be removed for NoStar clients
                // without changing the config's own list.
                var valid_mode = new List<GameMode>(conf.valid_mode_list);
                if (Game.Instance.ClientMode == ClientMode2.NoStar)
                {
                    valid_mode.Remove(GameMode.StarNormalRandom);
                    valid_mode.Remove(GameMode.StarNormalRandomLover);
                }

                foreach (var m in valid_mode)
                {
                    // Membership test against the hall list. For example, a valid list [A, B, C]
                    // and a hall list [C, A] yield A and then C.
                    if (Array.IndexOf<GameMode>(modes, m) != -1)
                        yield return m;
                }
            }
        }

        /// <summary>
        /// Creates the instance on first use; later calls return the same object.
        /// </summary>
        public static RoomState GetInstance()
        {
            if (instance == null)
            {
                instance = new RoomState();
            }
            return instance;
        }

        /// <summary>
        /// Resets the core selection fields to the same values Initialize uses. It leaves room
        /// name, tag, lives, round, lists, rates, ready flag, max players and scene arrays
        /// unchanged. It also clears isLoaded, which Initialize does not touch.
        /// </summary>
        public void SetDefaults()
        {
            SetRoomKind(PlayerRole.Normal);
            SetSessionState(TeamData.Normal);
            // Only the first available mode is taken. If none is yielded, gameMode keeps its
            // previous value.
            foreach(var m in GetAvailableGameModes())
            {
                SetGameMode(m);
                break;
            }
            SetLastGameMode(GameMode.StarNormal);
            SetChosenDifficulty(10);
            SetDefaultDifficulty(5);
            // If the current world is a PlayRoom, this only queues 0 as the pending index instead
            // of writing selectedSceneIndex.
            SetSceneIndex(0);
            SetDefaultMusicDifficulty(1);
            SetTimeStamp(0L);
            SetStage(1);
            SetSceneIndexField(0);
            SetIsLoaded(false);
        }

        /// <summary>
        /// Full reset. Besides the fields set by SetDefaults, it clears the name, tag, counters and
        /// lists and sets all rates to 1. Scene arrays come from the configs' complete scene lists
        /// with no per-hall filtering, and hall modes from the free-hall list. Hall-specific values
        /// appear only after LoadHallConfig or LoadWaitRoomConfig runs.
        /// </summary>
        public void Initialize()
        {
            SetRoomKind(PlayerRole.Normal);
            SetSessionState(TeamData.Normal);
            foreach(var m in GetAvailableGameModes())
            {
                SetGameMode(m);
                break;
            }
            SetLastGameMode(GameMode.StarNormal);
            SetChosenDifficulty(10);
            SetDefaultDifficulty(5);
            SetSceneIndex(0);
            SetDefaultMusicDifficulty(1);
            SetTimeStamp(0L);
            SetStage(1);
            SetSceneIndexField(0);
            SetRoomName(string.Empty);
            SetRoomTag(string.Empty);
            SetLives(0);
            SetRound(0);
            // Fresh empty lists are used rather than null, so after a reset GetDanceScores,
            // GetPlayerPairs and GetBuffs return empty lists. extraSceneIndexes is not set here.
            SetDanceScores(new List<PlayerDanceScore>());
            SetPlayerPairs(new List<GPair>());
            SetBuffs(new List<Buff>());
            SetSpeedRate(1f);
            SetScoreRate(1f);
            SetItemRate(1f);
            SetDropRate(1f);
            SetIsReady(false);
            SetMaxPlayers(0);

            var playrooms = Metadata.Config.Item<PlayRoomSceneConfig>();
            SetPlayRoomScenes(playrooms.scenes);

            var wrooms = Metadata.Config.Item<WaitRoomSceneConfig>();
            SetWaitRoomScenes(wrooms.scenes);

            var ghconf = Metadata.Config.Item<GameModeListConfig>();
            SetHallGameModes(ghconf.freeHallGameModes);
        }

        /// <summary>
        /// Each known hall kind sets four things: the play-room scenes, the default music
        /// difficulty, the maximum music difficulty and the hall game modes. The default case only
        /// resets play-room scenes to the free-hall list and leaves the other three values as they
        /// were.
        /// </summary>
        public void LoadHallConfig(HallKind hallType)
        {
            var playrooms = Metadata.Config.Item<PlayRoomSceneConfig>();
            var hallmusic = Metadata.Config.Item<HallMusicConfig>();
            var gmconf = Metadata.Config.Item<GameModeListConfig>();
            switch (hallType)
            {
            case HallKind.NewHand:
                SetPlayRoomScenes(playrooms.newhandHallSceneIndexs, playrooms.scenes);
                SetDefaultMusicDifficulty(hallmusic.newHandHallDefaultMusicDifficulty);
                SetMusicMaxDifficulty(hallmusic.newHandHallMusicMaxDifficulty);
                SetHallGameModes(gmconf.newhandHallGameModes);
                break;
            case HallKind.Normal:
                SetPlayRoomScenes(playrooms.normalHallSceneIndexs, playrooms.scenes);
                SetDefaultMusicDifficulty(hallmusic.normalHallDefaultMusicDifficulty);
                SetMusicMaxDifficulty(hallmusic.normalHallMusicMaxDifficulty);
                SetHallGameModes(gmconf.normalHallGameModes);
                break;
            case HallKind.Free:
                SetPlayRoomScenes(playrooms.freeHallSceneIndexs, playrooms.scenes);
                SetDefaultMusicDifficulty(hallmusic.freeHallDefaultMusicDifficulty);
                SetMusicMaxDifficulty(hallmusic.freeHallMusicMaxDifficulty);
                SetHallGameModes(gmconf.freeHallGameModes);
                break;
            case HallKind.PVP:
                SetPlayRoomScenes(playrooms.pvpHallSceneIndexs, playrooms.scenes);
                SetDefaultMusicDifficulty(hallmusic.pvpHallDefaultMusicDifficulty);
                SetMusicMaxDifficulty(hallmusic.pvpHallMusicMaxDifficulty);
                SetHallGameModes(gmconf.pvpHallGameModes);
                break;
            default:
                SetPlayRoomScenes(playrooms.freeHallSceneIndexs, playrooms.scenes);
                break;
            }
        }

        /// <summary>
        /// Builds a new array by picking scenes from the full list by index. For example,
        /// scenesIndex [2, 0] with scenes [S0, S1, S2] gives [S2, S0]. Every index must lie inside
        /// scenes, or an IndexOutOfRangeException is thrown. The empty array is installed first and
        /// then filled through GetPlayRoomScenes.
        /// </summary>
        private void SetPlayRoomScenes(int[] scenesIndex, Scene[] scenes)
        {
            int len = scenesIndex.Length;
            SetPlayRoomScenes(new Scene[len]);
            for(int i=0; i<len; ++i)
            {
                GetPlayRoomScenes()[i] = scenes[scenesIndex[i]];
            }
        }

        /// <summary>
        /// Changes only the wait-room scene array. Unhandled hall kinds fall back to the free-hall
        /// list, as in LoadHallConfig.
        /// </summary>
        public void LoadWaitRoomConfig(HallKind hallType)
        {
            var wrooms = Metadata.Config.Item<WaitRoomSceneConfig>();
            switch (hallType)
            {
            case HallKind.NewHand:
                SetWaitRoomScenes(wrooms.newhandHallSceneIndexs, wrooms.scenes);
                break;
            case HallKind.Normal:
                SetWaitRoomScenes(wrooms.normalHallSceneIndexs, wrooms.scenes);
                break;
            case HallKind.Free:
                SetWaitRoomScenes(wrooms.freeHallSceneIndexs, wrooms.scenes);
                break;
            case HallKind.PVP:
                SetWaitRoomScenes(wrooms.pvpHallSceneIndexs, wrooms.scenes);
                break;
            default:
                SetWaitRoomScenes(wrooms.freeHallSceneIndexs, wrooms.scenes);
                break;
            }
        }
          /// <summary>
          /// True in the WorldChampion or WorldThird phase. GetGameMode uses this to take the mode
          /// from the current stage's sub-chapter template.
          /// </summary>
          public bool IsActiveGame()
        {
            return GetPlayPhase() == RoomMode.WorldChampion ||
                GetPlayPhase() == RoomMode.WorldThird;
        }
        /// <summary>
        /// True only in the DivisionFinals phase. GetGameMode uses this to take the mode from the
        /// current arena's star template.
        /// </summary>
        public bool IsResultPhase()
        {
            return GetPlayPhase() == RoomMode.DivisionFinals;
        }
        /// <summary>
        /// Same index-based selection as the play-room overload, but it fills the wait-room array.
        /// </summary>
        private void SetWaitRoomScenes(int[] scenesIndex, Scene[] scenes)
        {
            int len = scenesIndex.Length;
            SetWaitRoomScenes(new Scene[len]);
            for(int i=0; i<len; ++i)
            {
                GetWaitRoomScenes()[i] = scenes[scenesIndex[i]];
            }
        }

        /// <summary>
        /// Returns the position of the scene with the given id in the current play-room array. An
        /// unmatched id also returns 0, which cannot be told apart from a match at the first
        /// position.
        /// </summary>
        public int FindPlayRoomSceneIndex(int id)
        {
            var gscenes = GetPlayRoomScenes();
            for(int i=0; i<gscenes.Length; ++i)
            {
                if (gscenes[i].id == id)
                    return i;
            }
            return 0;
        }

        /// <summary>
        /// Same search over the wait-room array, with the same result of 0 when no scene matches.
        /// </summary>
        public int FindWaitRoomSceneIndex(int id)
        {
            var wscenes = GetWaitRoomScenes();
            for (int i = 0; i < wscenes.Length; ++i)
            {
                if (wscenes[i].id == id)
                    return i;
            }
            return 0;
        }

        /// <summary>
        /// Bounds-checked lookup. On a null array or an out-of-range index it logs the array, the
        /// index and the length (-1 for a null array) and returns default(Scene). For example, idx
        /// 5 with 3 scenes logs a length of 3.
        /// </summary>
        public Metadata.Scene GetPlayRoomScene(int idx)
        {
            var scenes = GetPlayRoomScenes();
            if (scenes != null && idx >= 0 && idx < scenes.Length)
            {
                var sc = scenes[idx];
                return sc;
            }
            else
            {
                DebugLog.LogError("Invalid status: scenes={0}, idxScene={1}, scenes.Length={2}",
                      scenes, idx, scenes == null ? -1 : scenes.Length);
                return default(Scene);
            }
        }

        /// <summary>
        /// Uses playRoomSceneIndex, which is written by SetSceneIndexField, not selectedSceneIndex.
        /// </summary>
        public Metadata.Scene GetCurrentScene()
        {
            return GetPlayRoomScene(GetSceneIndex());
        }

        public Metadata.Scene GetWaitRoomScene(int idx)
        {
            var scenes = GetWaitRoomScenes();
            if (scenes != null && idx >= 0 && idx < scenes.Length)
            {
                var sc = scenes[idx];
                return sc;
            }
            else
            {
                DebugLog.LogError("Invalid status: scenes={0}, idxScene={1}, scenes.Length={2}",
                      scenes, idx, scenes == null ? -1 : scenes.Length);
                return default(Scene);
            }
        }
        public void SetRoomKind(PlayerRole gt)
        {
            roomKind = gt;
        }
        public PlayerRole GetRoomKind()
        {
            return roomKind;
        }
        /// <summary>
        /// Writes selectedSceneIndex directly and leaves any pending index in place, so a later
        /// GetSelectedSceneIndex call may still overwrite it with the pending value.
        /// </summary>
        public void SetSceneIndexValue(int id) { selectedSceneIndex = id; }
        public void SetSessionState(TeamData mm)
        {
            sessionState = mm;
        }

        public TeamData GetSessionState()
        {
            return sessionState;
        }

        public void SetPlayPhase(RoomMode cpt)
        {
            playPhase = cpt;
        }

        public RoomMode GetPlayPhase()
        {
            return playPhase;
        }

        public void SetRound(int l)
        {
            round = l;
        }

        public int GetRound()
        {
            return round;
        }

        public void SetRoomName(string l)
        {
            roomName = l;
        }

        public string GetRoomName()
        {
            return roomName;
        }

        public void SetRoomTag(string l)
        {
            roomTag = l;
        }

        public string GetRoomTag()
        {
            return roomTag;
        }

        public void SetGameMode(GameMode m)
        {
            gameMode = m;
        }

        /// <summary>
        /// Resolution order: the active tutorial's mode, then the stage template in an active game,
        /// then the arena star template in the result phase, then the course controller while in a
        /// PlayRoom world. The stored gameMode is returned only when none of these apply, so
        /// SetGameMode has no visible effect in those cases.
        /// </summary>
        public GameMode GetGameMode()
        {
            if (TutorialManager.Instance().HasTutorial())
            {
                return TutorialManager.Instance().CurrentTutorial().CurrentGameMode;
            }
            if (IsActiveGame() && StageManager.GetInstance().GetSubChapterTemplate(StageManager.GetInstance().GetCurrentStageId()) != null)
                return StageManager.GetInstance().GetSubChapterTemplate(StageManager.GetInstance().GetCurrentStageId()).game_mode;
            if (IsResultPhase() && ArenaManager.GetInstance().GetStarTemplate(ArenaManager.GetInstance().CurrentArenaId) != null)
                return ArenaManager.GetInstance().GetStarTemplate(ArenaManager.GetInstance().CurrentArenaId).game_mode;
            // WorldBase.Current() is null-checked here, as in SetSceneIndex.
            if (WorldBase.Current() != null && WorldBase.Current().WorldType() == Metadata.WorldType.PlayRoom)
            {
                return CourseController.Instance.CurrentMode();
            }
            return gameMode;
        }

        public void SetLastGameMode(GameMode m)
        {
            lastGameMode = m;
        }

        public GameMode GetLastGameMode()
        {
            return lastGameMode;
        }

        public void SetChosenDifficulty(byte val)
        {
            chosenDifficulty = val;
        }

        public byte GetChosenDifficulty()
        {
            return chosenDifficulty;
        }

        public void SetDefaultDifficulty(byte val)
        {
            defaultDifficulty = val;
        }

        public byte GetDefaultDifficulty()
        {
            return defaultDifficulty;
        }

        /// <summary>
        /// Outside a PlayRoom world the index is written at once and any pending value is
        /// discarded. Inside one it is only queued. For example, SetSceneIndex(3) in a PlayRoom
        /// keeps the old selection until GetSelectedSceneIndex is called from another world type,
        /// which then returns 3.
        /// </summary>
        public void SetSceneIndex(int idx)
        {
            if (WorldBase.Current() != null && WorldBase.Current().WorldType() == Metadata.WorldType.PlayRoom)
            {
                pendingSceneIndex = idx;
            }
            else
            {
                selectedSceneIndex = idx;
                pendingSceneIndex = -1;
            }
        }

        /// <summary>
        /// This getter can change state. The pending index is applied only when a world exists,
        /// that world is not a PlayRoom, and the pending value is at least 0. With no current world
        /// the value stays queued and the old index is returned.
        /// </summary>
        public int GetSelectedSceneIndex()
        {
            if (WorldBase.Current() != null && WorldBase.Current().WorldType() != Metadata.WorldType.PlayRoom && pendingSceneIndex >= 0)
            {
                selectedSceneIndex = pendingSceneIndex;
                pendingSceneIndex = -1;
            }
            return selectedSceneIndex;
        }

        public void SetDefaultMusicDifficulty(int val)
        {
            defaultMusicDifficulty = val;
        }

        public int GetDefaultMusicDifficulty()
        {
            return defaultMusicDifficulty;
        }

        public void SetTimeStamp(long val)
        {
            timeStamp = val;
        }

        public long GetTimeStamp()
        {
            return timeStamp;
        }

        public void SetStage(int val)
        {
            stage = val;
        }

        public int GetStage()
        {
            return stage;
        }

        /// <summary>
        /// Writes playRoomSceneIndex, which is read by GetSceneIndex and GetCurrentScene; it is
        /// separate from the selectedSceneIndex handled by SetSceneIndex.
        /// </summary>
        public void SetSceneIndexField(int val)
        {
            playRoomSceneIndex = val;
        }

        public int GetSceneIndex()
        {
            return playRoomSceneIndex;
        }

        public void SetLives(int val)
        {
            lives = val;
        }

        public int GetLives()
        {
            return lives;
        }

        public void SetIsReady(bool b)
        {
            isReady = b;
        }

        public bool GetIsReady()
        {
            return isReady;
        }

        public void SetMaxPlayers(int val)
        {
            maxPlayers = val;
        }

        public int GetMaxPlayers()
        {
            return maxPlayers;
        }

        /// <summary>
        /// The scene-array setters are private, so only Initialize and the two load methods replace
        /// the arrays. The getters return the stored array itself, so writing to its elements
        /// changes the stored scenes.
        /// </summary>
        private void SetPlayRoomScenes(Scene[] scenes)
        {
            playRoomScenes = scenes;
        }

        public Scene[] GetPlayRoomScenes()
        {
            return playRoomScenes;
        }

        private void SetWaitRoomScenes(Scene[] scenes)
        {
            waitRoomScenes = scenes;
        }

        public Scene[] GetWaitRoomScenes()
        {
            return waitRoomScenes;
        }

        private void SetHallGameModes(GameMode[] modes)
        {
            hallGameModes = modes;
        }

        public GameMode[] GetHallGameModes()
        {
            return hallGameModes;
        }

        /// <summary>
        /// Set only by LoadHallConfig for the four known hall kinds, so the value stays 0 until one
        /// of them has been loaded.
        /// </summary>
        private void SetMusicMaxDifficulty(int val)
        {
            musicMaxDifficulty = val;
        }

        public int GetMusicMaxDifficulty()
        {
            return musicMaxDifficulty;
        }

        public void SetIsLoaded(bool b)
        {
            isLoaded = b;
        }

        public bool GetIsLoaded()
        {
            return isLoaded;
        }

        public void SetPlayerLimit(int val)
        {
            playerLimit = val;
        }

        public int GetPlayerLimit()
        {
            return playerLimit;
        }

        /// <summary>
        /// Initialize does not assign this list, so GetExtraSceneIndexes returns null until this
        /// setter has been called. The list is kept by reference.
        /// </summary>
        public void SetExtraSceneIndexes(List<int> list)
        {
            extraSceneIndexes = list;
        }

        public List<int> GetExtraSceneIndexes()
        {
            return extraSceneIndexes;
        }

        /// <summary>
        /// This list and the pair and buff lists are stored by reference, so the caller's later
        /// changes to them show up through the getters.
        /// </summary>
        public void SetDanceScores(List<PlayerDanceScore> list)
        {
            danceScores = list;
        }

        public List<PlayerDanceScore> GetDanceScores()
        {
            return danceScores;
        }

        public void SetPlayerPairs(List<GPair> list)
        {
            playerPairs = list;
        }

        public List<GPair> GetPlayerPairs()
        {
            return playerPairs;
        }

        public void SetSpeedRate(float val)
        {
            speedRate = val;
        }

        public float GetSpeedRate()
        {
            return speedRate;
        }

        public void SetScoreRate(float val)
        {
            scoreRate = val;
        }

        public float GetScoreRate()
        {
            return scoreRate;
        }

        public void SetItemRate(float val)
        {
            itemRate = val;
        }

        public float GetItemRate()
        {
            return itemRate;
        }

        public void SetDropRate(float val)
        {
            dropRate = val;
        }

        public float GetDropRate()
        {
            return dropRate;
        }

        public void SetBuffs(List<Buff> list)
        {
            buffs = list;
        }

        public List<Buff> GetBuffs()
        {
            return buffs;
        }
    }
}
