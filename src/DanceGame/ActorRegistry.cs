/*
 * Keeps the dancers of the current match in one registry keyed by role id, and stages them for the
 * show-time sequence. Roles enter through TryAdd and are looked up by id, slot or score;
 * GetTopRanked and GetRankedArray sort a copy of the values by score and report no leader when the
 * top two tie. PlaceForShowTime moves each role's player, and any dance partners, onto a formation
 * taken from TeamFormConfig and lights the show-time effect; ResetPositions moves them back and
 * hides it, and IsPlacing is true between the two calls. The registry is a lazily created
 * singleton whose Randomizer must be assigned before placement.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Metadata;
using Gameplay;
using App.Layout;

namespace DanceGame
{
	/// <summary>
	/// 队伍管理
	/// </summary>
    internal class ActorRegistry
    {
        /// <summary>
        /// Private so that instances come only from GetInstance; the formation config is read once
        /// here and reused by every placement.
        /// </summary>
        private ActorRegistry()
        {
            mFormConfig = Config.Item<TeamFormConfig>();
        }

        /// <summary>
        /// Role id to role; every lookup, ranking and placement reads this map, and Entries hands
        /// out this same instance, so changes made through it show up here.
        /// </summary>
        private Dictionary<long, DanceRole> mTeams = new Dictionary<long, DanceRole>();
        private static ActorRegistry sgGroup = null;
        private StarPlayer mOwner;
        private TeamFormConfig mFormConfig;
        private SeededRandom mRandom;
        private bool mIsPlacing;

        /// <summary>
        /// 增加角色
        /// </summary>
        /// <param name="team"></param>
        /// <returns></returns>
        public bool TryAdd(DanceRole team)
        {
            if (team == null)
            {
                return false;
            }

            if (!IsActor(team))
            {
                return false;
            }

            // An id already present counts as success and leaves the stored object in place, so
            // adding a role twice is harmless and a different object with the same id does not
            // replace the first.
            bool exists = Contains(team);
            if (exists)
            {
                return true;
            }

            mTeams.Add(team.roleId, team);
            return true;
        }
        /// <summary>
        /// TeamID 是否存在
        /// </summary>
        /// <param name="teamId"></param>
        /// <returns></returns>
        public bool ContainsId(long teamId)
        {
            DanceRole found = Get(teamId);
            return found != null;
        }
        /// <summary>
        /// 角色 是否存在
        /// </summary>
        /// <param name="team"></param>
        /// <returns></returns>
        public bool Contains(DanceRole team)
        {
            if (team == null)
            {
                return false;
            }

            return ContainsId(team.roleId);
        }
        /// <summary>
        /// 根据TeamID 获取角色
        /// </summary>
        /// <param name="roleId"></param>
        /// <returns></returns>
        public DanceRole Get(long roleId)
        {
            // An id of zero is treated as no role: null comes back without consulting the map, and
            // ContainsId and Find inherit this.
            if (FloatUtil.IsZero(roleId))
            {
                return null;
            }

            bool exists = mTeams.ContainsKey(roleId);
            if (!exists)
            {
                return null;
            }

            return mTeams[roleId];
        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="roleID"></param>
        /// <returns></returns>
        public bool RemoveById(long roleID)
        {
            // No zero check is made here, so removal goes straight to the map; the return value
            // says whether a key was actually removed.
            bool exists = mTeams.ContainsKey(roleID);
            if (!exists)
            {
                return false;
            }

            mTeams.Remove(roleID);
            return true;
        }
        /// <summary>
        /// 删除角色
        /// </summary>
        /// <param name="team"></param>
        /// <returns></returns>
        public bool Remove(DanceRole team)
        {
            if (team == null)
            {
                return false;
            }

            return RemoveById(team.roleId);
        }

        /// <summary>
        /// 清空角色列表
        /// </summary>
        public void DespawnAll()
        {
            // Each role is released before the map is emptied; clearing first would leave nothing
            // to release.
            foreach (var item in mTeams.Values)
            {
                item.Release();
            }
            mTeams.Clear();
        }
        /// <summary>
        /// 根据RoleID 获取
        /// </summary>
        /// <param name="roleId"></param>
        /// <returns></returns>
        public DanceRole Find(long roleId)
        {
            // Same result as Get, reached through ContainsId, so the zero-id rule applies here
            // too.
            if (ContainsId(roleId))
            {
                return mTeams[roleId];
            }
            return null;
        }

        public bool IsActor(DanceRole actor)
        {
            // With the parameter typed as DanceRole, the is test is false only for null, so every
            // non-null role passes.
            bool isRole = actor is DanceRole;
            if (isRole)
            {
                return true;
            }
            return false;
        }

        public DanceRole FindBySlot(int slot)
        {
            // Returns the first role whose slot matches, in dictionary enumeration order, or null
            // when none does.
            foreach (DanceRole role in mTeams.Values)
            {
                if (slot == role.slot)
                {
                    return role;
                }
            }

            return null;
        }

        public DanceRole GetTopRanked()
        {
            // Nulls are filtered so the comparer below never reads the score of a null role.
            List<DanceRole> gs = new List<DanceRole>();
            foreach (DanceRole role in mTeams.Values)
            {
                if (role != null)
                {
                    gs.Add(role);
                }
            }

            // Comparing rhs to lhs sorts in descending order, putting the highest score at index
            // 0.
            gs.Sort(delegate (DanceRole lhs, DanceRole rhs) { return rhs.score.CompareTo(lhs.score); });

            if (gs.Count == 1)      //如果队伍中只有一个人时
            {
                return gs[0];
            }

            // Approximately absorbs float noise: scores 90 and 85 return the 90 role, while 90 and
            // 90, or an empty registry, fall through to null, meaning no single leader.
            if (gs.Count > 1 && !Mathf.Approximately(gs[0].score, gs[1].score))         //第1名和第2名的分数不相等时
            {
                return gs[0];       //返回第1名分数的角色
            }

            return null;

        }

        /// <summary>
        /// Same ordering and tie rule as GetTopRanked but returns the whole descending array; a tie
        /// for first, or no roles, gives null rather than an array.
        /// </summary>
        public DanceRole[] GetRankedArray()
        {
            List<DanceRole> gs = new List<DanceRole>();
            foreach (DanceRole role in mTeams.Values)
            {
                if (role != null)
                {
                    gs.Add(role);
                }
            }

            gs.Sort(delegate (DanceRole lhs, DanceRole rhs) { return rhs.score.CompareTo(lhs.score); });

            if (gs.Count == 1)      //如果队伍中只有一个人时
            {
                return gs.ToArray();
            }

            if (gs.Count > 1 && !Mathf.Approximately(gs[0].score, gs[1].score))         //第1名和第2名的分数不相等时
            {
                return gs.ToArray();       //返回第1名分数的
            }

            return null;
        }

        public void PlaceForShowTime()
        {
            // Stays set until ResetPositions clears it.
            IsPlacing = true;

            //根据队伍人数选择动作组
            int max = Mathf.Max(RoomState.GetInstance().GetMaxPlayers(), DanceProcessorBase.GetInstance().GetDancers().Length);
            // The formation size is the larger of the room's player cap and the current dancer
            // count, and showTimePoses is indexed from 0, so a size of 3 reads entry 2.
            VECTOR3[][] poses = mFormConfig.showTimePoses[max - 1];
            GameModeRules rules = GameModeRules.GetInstance();
            if (rules.IsLovers())
            {
                // Lovers formations are stored per pair: sizes 3 and 4 both read entry 1, sizes 1
                // and 2 read entry 0.
                poses = mFormConfig.loversShowTimePoses[(max - 1) / 2];
            }
            else if (rules.IsTeam())
            {
                // Team poses skip the first pair group. For example, max 4 gives (4-1)/2-1 = 0,
                // and max 1 or 2 is held at 0 as well.
                poses = mFormConfig.teamShowTimePoses[Mathf.Max(0, (max - 1) / 2 - 1)];
            }

            int index = 0;
            // With a single variant the randomizer is not touched; otherwise mRandom must already
            // be set through Randomizer, or the call throws on null.
            if (poses.Length > 1)
            {
                index = mRandom.NextInRange(0, poses.Length - 1);
            }

            VECTOR3[] pos = poses[index];

            var roleMgr = ItemRegistry.GetInstance();
            // The current scene id indexes spawnPoints, and every formation offset below is added
            // to that scene's spawn point.
            int songId = RoomState.GetInstance().GetCurrentScene().id;

            foreach (DanceRole team in mTeams.Values)
            {
                Player node = roleMgr.FindById(team.roleId);
                if (node != null)
                {
                    // team.pos is 1-based: pos 1 reads pos[0], pos 3 reads pos[2].
                    node.GetTransform().position = new Vector3(pos[team.pos - 1].x + mFormConfig.spawnPoints[songId].x, pos[team.pos - 1].y + mFormConfig.spawnPoints[songId].y, pos[team.pos - 1].z + mFormConfig.spawnPoints[songId].z);
                    // Position 1 becomes the current player and gets the show-time effect; in the
                    // mode checked by IsLovers, position 2 gets it as well.
                    if (team.pos == 1)
                    {
                        DanceProcessorBase.GetInstance().SetCurrentPlayer(node);
                        node.ShowGfx(type());
                    }
                    if (rules.IsLovers() && team.pos == 2)
                    {
                        node.ShowGfx(type());
                    }
                }
            }
            // Partners take formation entries from the second one on: partner 0 goes to pos[1],
            // partner 1 to pos[2].
            var bots = DancePartnerManager.Instance().Partners();
            if (bots != null)
            {
                for (int i = 0; i != bots.Length; ++i)
                {
                    bots[i].GetTransform().position = new Vector3(pos[i + 1].x + mFormConfig.spawnPoints[songId].x, pos[i + 1].y + mFormConfig.spawnPoints[songId].y, pos[i + 1].z + mFormConfig.spawnPoints[songId].z);
                }
            }
        }

        public void ResetPositions()
        {
            GameModeRules rules = GameModeRules.GetInstance();
            var roleMgr = ItemRegistry.GetInstance();
            foreach (DanceRole team in mTeams.Values)
            {
                Player node = roleMgr.FindById(team.roleId);
                if (node != null)
                {
                    // Each node goes back to the position given by its AltOffset.
                    node.GetTransform().position = node.AltOffset();
                    if (team.pos == 1)
                    {
                        // The effect type is recomputed by type() from the room's current game
                        // mode, so it matches what PlaceForShowTime showed only while that mode is
                        // unchanged.
                        node.HideGfx(type());
                    }
                    if (rules.IsLovers() && team.pos == 2)
                    {
                        node.HideGfx(type());
                    }
                }
            }
            // Current-player focus returns to the value from LocalPlayer.GetInstance().
            DanceProcessorBase.GetInstance().SetCurrentPlayer(LocalPlayer.GetInstance());
            var bots = DancePartnerManager.Instance().Partners();
            if (bots != null)
            {
                for (int i = 0; i != bots.Length; ++i)
                {
                    bots[i].GetTransform().position = bots[i].AltOffset();
                }
            }
            // Cleared last, after players and partners have been moved back.
            IsPlacing = false;
        }

        /// <summary>
        /// Created on the first call and shared by every later caller.
        /// </summary>
        public static ActorRegistry GetInstance()
        {
            if (sgGroup == null)
            {
                sgGroup = new ActorRegistry();
            }
            return sgGroup;
        }

        /// <summary>
        /// 角色数量
        /// </summary>
        public int Count
        {
            get { return mTeams.Count; }
        }

        /// <summary>
        /// Returns the live map, not a copy.
        /// </summary>
        public Dictionary<long, DanceRole> Entries
        {
            get { return mTeams; }
        }

        public StarPlayer Owner
        {
            get { return mOwner; }
            set { mOwner = value; }
        }

        /// <summary>
        /// 随机数
        /// </summary>
        public SeededRandom Randomizer
        {
            set { mRandom = value; }
            get { return mRandom; }
        }

        public bool IsPlacing
        {
            get { return mIsPlacing; }
            // Only PlaceForShowTime and ResetPositions change it.
            private set { mIsPlacing = value; }
        }

        /// <summary>
        /// Picks the show-time effect from the room's game mode: plain and team modes get
        /// LightShowTime, lovers and question modes get LightShowTimeLover, and any other mode
        /// falls back to Cookie.
        /// </summary>
        private PlayerGfxType type()
        {
            Metadata.GameMode sm = RoomState.GetInstance().GetGameMode();
            GameModeRules rules = GameModeRules.GetInstance();
            if (rules.IsPlain(sm))
            {
                return PlayerGfxType.LightShowTime;
            }
            else if (rules.IsLovers(sm) || rules.IsQuestion(sm))
            {
                return PlayerGfxType.LightShowTimeLover;
            }
            else if (rules.IsTeam(sm))
            {
                return PlayerGfxType.LightShowTime;
            }

            return PlayerGfxType.Cookie;
        }
    }
}
