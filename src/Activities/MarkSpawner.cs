/*
 * Creates the on-screen object for each queued mark of one lane once the mark comes into view.
 * Marks are kept in call order, and a cursor moves past each mark as it is handled, so every mark
 * is spawned at most once.
 */
using System.Collections.Generic;
using App.Layout;
using UnityEngine;

namespace Activities
{
    /// <summary>
    /// 标记物体工厂
    /// </summary>
    class MarkSpawner
    {
        // 下一个待响应标记
        private int _nextHitSummoningMarkCursor;
        // 所有列表（以逻辑时间正序）
        private List<HitMark> _marks = new List<HitMark>();

        // 即时标记
        private readonly GameObject _goMarkHitOnce;
        // 长条标记
        private readonly GameObject _goMarkHitLong;

        public MarkSpawner(GameObject goMarkHitOnce, GameObject goMarkHitLong)
        {
            DebugLog.Assert(null != goMarkHitOnce
                && null != goMarkHitLong);

            _goMarkHitOnce = goMarkHitOnce;
            _goMarkHitLong = goMarkHitLong;
        }


        /// <summary>
        /// Null marks are dropped. Order is not checked, so callers must enqueue marks in time
        /// order for the stop rule below to hold.
        /// </summary>
        public void Enqueue(HitMark mark)
        {
            if (mark == null)
            {
                return;
            }
            _marks.Add(mark);
        }

        public void SpawnVisible()
        {
            int cursor = _nextHitSummoningMarkCursor;
            while (_nextHitSummoningMarkCursor < _marks.Count)
            {
                var mark = _marks[cursor];

                float visiblePositionY;

                // 尚未进入可见范围则停止
                if(!MBVosPanel.TryGetVisiblePosition(mark.GetPosition(), out visiblePositionY))
                {
                    // Later marks are not checked, because they are taken to lie further away.
                    break;
                }

                _nextHitSummoningMarkCursor++;

                _CreateMarkHit(mark);

                ++cursor;
            }
        }

        private void _CreateMarkHit(HitMark mark)
        {
            // Long marks use the long prefab and others the single-hit prefab. A missing prefab
            // spawns nothing, but the cursor has already moved past the mark.
            var goToClone = mark.IsLong() ? _goMarkHitLong : _goMarkHitOnce;
            if (null == goToClone)
            {
                return;
            }
            GameObject goClone = goToClone.Clone();
            goClone.SendMessage("_SetMark", mark);
            mark.GetHitMarkHolder().Bind(goClone);
        }
    }
}
