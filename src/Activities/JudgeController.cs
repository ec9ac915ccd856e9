/*
 * Runs the hit judgement for a song. OnStart converts the miss windows to ticks and takes every
 * Hit track as a HitNote. It keeps the active ones in a second array and builds a MeasureIndexer
 * over all of them. HandleCommand then updates each note while running, and OnStop clears both
 * arrays. Judges reach this class through the static ActivateOthers to read the left and right
 * miss offsets, and JudgeAt passes timing gaps on to a JudgeCounter.
 */
using System.Collections.Generic;
using App.Layout;
using DanceGame;
using UnityEngine;

namespace Activities
{
    internal class JudgeController : DanceProcessorBase
    {
        // 左侧miss预算
        private float _missSecondsLeft = -0.3f;

        // 右侧miss预算
        private float _missSecondsRight = 0.2f;

        // 小节判定
        private MeasureIndexer _measureIndexer;

        // 评价计数
        private JudgeCounter _judgeCounter;

        /// <summary>
        /// Miss offsets in ticks, filled by _Populate; the left one comes from -0.3 seconds and the
        /// right one from 0.2 seconds.
        /// </summary>
        private int _missPosLeft;
        private int _missPosRight;

        private HitNote[] _groups;
        /// <summary>
        /// Holds only the notes whose IsActive was true at start; whether it is null is what
        /// IsRunning reports.
        /// </summary>
        private HitNote[] _groupsOfMisses;

        public override void Begin()
        {
        }

        public override void Finish()
        {
        }

        protected override void OnStart()
        {
            DanceDirector game = DanceDirector.GetInstance();

            _Populate();

            TrackSet scheme = game.GetScoring();
            _SetMusicCharts(null);
            _SetGroupsOfMisses(null);
            _measureIndexer = null;
            _judgeCounter = new JudgeCounter();

            List<ElementGroup> groupsOfMusicChart = scheme.GetTracks(TrackType.Hit);
            List<HitNote> groups = new List<HitNote>();
            for (int index = 0; index < groupsOfMusicChart.Count; index++)
            {
                // This is a direct cast, so a Hit track that is not a HitNote throws
                // InvalidCastException here.
                groups.Add((HitNote)groupsOfMusicChart[index]);
            }
            if (null != groups)
            {
                _SetMusicCharts(groups.ToArray());

                var groupsOfMisses = new List<HitNote>();
                if (_groups != null)
                {
                    for (int i = 0; i < _groups.Length; i++)
                    {
                        if (_groups[i].IsActive())
                        {
                            groupsOfMisses.Add(_groups[i]);
                        }
                    }
                    _SetGroupsOfMisses(groupsOfMisses.ToArray());
                    // The indexer is built over every Hit track, not only the active ones;
                    // MeasureIndexer skips tracks whose Bounds is true.
                    _measureIndexer = new MeasureIndexer(_groups);
                }
                ExtendedEnumerable.ForEach(_groups, 
                    group => group.OnAdvance());
            }
        }

        // 清除
        protected override void OnStop()
        {
            MBVosPanel panel = MBVosPanel.Instance;
            if (null != panel)
            {
                // Section lines receive _Stop and destroy themselves; receivers without that
                // method are ignored.
                panel.BroadcastMessage("_Stop", null, SendMessageOptions.DontRequireReceiver);
            }

            _SetMusicCharts(null);
            _SetGroupsOfMisses(null);
        }

        /// <summary>
        /// 更新曲谱打击
        /// </summary>
        protected override void HandleCommand(DanceStatus status)
        {
            if (!IsRunning())
            {
                return;
            }
            var musicCharts = _groups;
            // Every note is updated, including the inactive ones left out of the second array.
            foreach (var group in musicCharts)
            {
                group.Update();
            }
        }

        public void SetPhase(int logicalTime)
        {
            // The cast binds the call to VerifySectionCounter's Judge rather than the static
            // MeasureIndexer.Judge, which only turns a time into a span index.
            if (null != _measureIndexer)
            {
                ((VerifySectionCounter)_measureIndexer).Judge(logicalTime);
            }
        }

        private void _Populate()
        {
            _SetMissPosLeft((int)GetSongTimer().GetTicksForSeconds(_missSecondsLeft));
            _SetMissPosRight((int)GetSongTimer().GetTicksForSeconds(_missSecondsRight));
            DebugLog.Log("LeftMissPos={0}, RightMissPos={1}", new object[] { StopDance(), DeactivatePlayers() });
        }

        /// <summary>
        /// 计算评价等级
        /// </summary>
        public void JudgeAt(float gapSeconds)
        {
            if (null != _judgeCounter)
            {
                _judgeCounter.Judge(gapSeconds);
            }
        }

        #region -------- Getter Setter --------
        public override bool IsRunning()
        {
            // Returns true from OnStart until OnStop, because only those two methods set and clear
            // the array of active notes.
            return !(null == GetHoldNotes());
        }
        
        public int StopDance()
        {
            return _missPosLeft;
        }

        private void _SetMissPosLeft(int value)
        {
            _missPosLeft = value;
        }

        public int DeactivatePlayers()
        {
            return _missPosRight;
        }

        private void _SetMissPosRight(int value)
        {
            _missPosRight = value;
        }

        public static JudgeController ActivateOthers()
        {
            // Returns null when the shared processor instance is of another type.
            return DanceProcessorBase.GetInstance() as JudgeController;
        }

        public HitNote[] ActivatePlayers()
        {
            return _groups;
        }

        private void _SetMusicCharts(HitNote[] value)
        {
            _groups = value;
        }

        public HitNote[] GetHoldNotes()
        {
            return _groupsOfMisses;
        }

        private void _SetGroupsOfMisses(HitNote[] value)
        {
            _groupsOfMisses = value;
        }
        #endregion -------- Getter Setter --------
    }
}
