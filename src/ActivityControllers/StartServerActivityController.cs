/*
 * Shows the detail dialog for a stage-based activity and claims its stage rewards. ShowDetail
 * loads the dialog, then moves the change subscription from the previous activity to the new one.
 * It draws the new activity and, one frame later, scrolls to the current stage. OnDataChange
 * redraws on each change outside a PlayRoom, and Unsubscribe drops the subscription.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ActivityControllers
{
    public class StartServerActivityController : global::ListItems.ControllerBase
    {
        /// <summary>
        /// 当前活动数据
        /// </summary>
        private global::Activities.StageProgress data;

        /// <summary>
        /// 当前活动模板
        /// </summary>
        private global::Metadata.StartServerActivityTemplate template;

        /// <summary>
        /// 当前活动界面
        /// </summary>
        private UIStartServerStyleActivityDetailDlg ui;

        public StartServerActivityController(string g) : base(g)
		{
        }

        public override IEnumerator CreateRoutine()
        {
            yield return null;
        }

        public override void Unsubscribe()
        {
            if (data != null)
            {
                data.Callback -= OnDataChange;
            }
        }

        private IEnumerator JumpToIndex(int index)
        {
            // Waits one frame, so the jump runs after the RefreshContent call made in the same
            // callback.
            yield return null;
            if (ui != null)
            {
                ui.JumpTo(index);
            }
        }

        public void ShowDetail(global::Activities.StageProgress act)
        {
            global::DanceGame.DialogManager.Instance().GetUI(typeof(UIStartServerStyleActivityDetailDlg), (Component obj) =>
            {
                ui.Show(true);
                // Unhooking the old activity first keeps only one activity feeding OnDataChange.
                if (data != null)
                    data.Callback -= OnDataChange;
                data = act;
                template = act.Template as Metadata.StartServerActivityTemplate;
                ui.RefreshContent(data);
                Game.StartCoroutine(JumpToIndex(data.GetCurrentStage()));
                data.Callback += OnDataChange;
            });
        }

        /// <summary>
        /// 点击购买
        /// </summary>
        /// <param name="index">操作的stage</param>
        /// <param name="Is_right">是否是右侧的按钮</param>
        public void JumpToStage(int index, bool Is_right)
        {
            // Each row holds two stages, left and right. Row 3's right button is stage 7; its left
            // button is stage 6.
            int stage = index * 2 + (Is_right ? 1 : 0);
            data.ObtainReward(stage);
        }

        /// <summary>
        /// 数据监听时刷新界面
        /// </summary>
        private void OnDataChange()
        {
            if (global::Gameplay.WorldBase.Current().WorldType() != Metadata.WorldType.PlayRoom
                && ui != null)
            {
                ui.RefreshContent(data);
            }
        }

        /// <summary>
        /// 返回数据
        /// </summary>
        /// <returns></returns>
        public global::Activities.StageProgress Name()
        {
            return data;
        }

        /// <summary>
        /// 设置UI
        /// </summary>
        /// <param name="v"></param>
        public void SetDetailDialog(UIStartServerStyleActivityDetailDlg v)
        {
            ui = v;
        }

        /// <summary>
        /// 快速跳转到某条目
        /// </summary>
        /// <param name="v"></param>
        public void JumpTo(int v)
        {
            // Valid indexes run from 0 to stages.Length - 1. Before a template is set, only
            // negative indexes are rejected.
            if (v < 0 || (template != null && v >= template.stages.Length))
                return;

            if (ui != null)
            {
                ui.JumpTo(v);
            }
        }
    }
}
