/*
 * Places one measure-line clone every 384 ticks. The first line sits at the earliest first mark
 * among active Hit tracks, rounded down to a measure. SpawnLines then clones lines forward while
 * each position is inside the panel's visible range.
 */
using System;
using System.Collections.Generic;
using App.Layout;
using DanceGame;
using UnityEngine;

namespace Activities
{
    /// <summary>
    /// 小节线
    /// </summary>
    internal class MarkLineSpawner
    {
        private GameObject _sectionLine;
        /// <summary>
        /// 下一条小节线的逻辑位置
        /// </summary>
        private int _vosPositionY;

        public MarkLineSpawner(GameObject targetAsset)
        {
            DebugLog.Assert(null != targetAsset);

            _sectionLine = targetAsset;

            _vosPositionY = _GetStartScheduledLogicalTime();
        }

        #region impl
        private int _GetStartScheduledLogicalTime()
        {
            List<ElementGroup> tracks = DanceDirector.GetInstance().GetScoring().GetTracks(TrackType.Hit);
            // With no Hit track list at all, lines start at 384.
            if(tracks == null)
            {
                Debug.Log("tracks= null");
                return (384);
            }

            int logicTime = Int32.MaxValue;
            // min
            foreach (ElementGroup t in tracks)
            {
                if (!t.IsActive())
                    continue;

                var marks = t.Children();
                if(marks == null || marks.Count == 0)
                {
                    continue;
                }
                // Only each track's first child is read as that track's earliest mark.
                int groupHitLogicTime = marks[0].GetPosition();
                if (groupHitLogicTime < logicTime)
                {
                    logicTime = groupHitLogicTime;
                }
            }
            // 对齐到小节
            logicTime -= logicTime % 384;
            DebugLog.Assert(logicTime >= 0x0);
            return logicTime;
        }

        /// <summary>
        /// 创建小节
        /// </summary>
        public void SpawnLines()
        {
            if (null == _sectionLine)
            {
                return;
            }
            float visiblePositionY;
            // Stops at the first position outside the visible range and leaves _vosPositionY
            // there, so the next call resumes from it.
            while (MBVosPanel.TryGetVisiblePosition(_vosPositionY, out visiblePositionY))
            {
                var newSectionLine = _sectionLine.Clone();
                newSectionLine.SendMessage("SetPos", _vosPositionY);
                _vosPositionY += 384;
            }
        }
        #endregion        
    }
}
