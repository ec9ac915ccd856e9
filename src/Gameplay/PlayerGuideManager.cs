/*
 * Coordinates player guides. It builds guide objects from task states, from configured task-finish
 * rules and from system-guide templates. Running guides are kept in m_guides; guides that cannot
 * start yet wait in m_finishedGuide, and ActivateReadyGuides retries them when a guide ends or a
 * world is entered. UI clicks reach guides as slash-joined object paths through TryTriggerEvent,
 * which advances, completes or parks each matching guide. Completed system-guide types are
 * recorded as bits in m_guideMask, which MarshalData and UnmarshalData persist, while
 * SetStateEvent keeps state flags in m_ngMask.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ActivityControllers;
using App.Layout;
using DanceGame;

using PlayerGuideData = Metadata.PlayerGuideTemplate;
using TaskRate = Metadata.TaskTemplate;

namespace Gameplay
{
    /// <summary>
    /// A single instance, created lazily by Instance(), owns both guide lists, both masks and the
    /// glitter pools that supply arrow and rectangle highlights for guide targets.
    /// </summary>
    internal class PlayerGuideManager : ICustomizeSection
    {
        /// <summary>
        /// Each value spells its own constant name, except the two EnterSyntheticCategory values,
        /// which carry a trailing underscore.
        /// </summary>
        public const string OpenShop = "OpenShop";
        public const string CloseShop = "CloseShop";
        public const string SwitchShopCategory = "SwitchShopCategory";
        public const string SelectShopItem = "SelectShopItem";
        public const string OpenShoppingCart = "OpenShoppingCart";
        public const string CloseShoppingCart = "CloseShoppingCart";
        public const string BuyItem = "BuyItem";
        public const string OpenActivity = "OpenActivity";
        public const string OpenRank = "OpenRank";
        public const string SpandMenu = "SpandMenu";
        public const string SpandActionMenu = "SpandActionMenu";
        public const string OpenItemBag = "OpenItemBag";
        public const string CloseItemBag = "CloseItemBag";
        public const string OpenTask = "OpenTask";                  // 打开任务界面
        public const string CloseTask = "CloseTask";                // 关闭任务界面
        public const string SelectTask = "SelectTask";              // 选择任务
        public const string AcceptTask = "AcceptTask";              // 接受任务
        public const string FetchTaskAward = "FetchTaskAward";      // 获取任务奖励
        public const string OpenRoomList = "OpenRoomList";
        public const string CloseRoomList = "CloseRoomList";
        public const string OpenCreateRoom = "OpenCreateRoom";
        public const string CreateRoom = "CreateRoom";
        public const string OpenMusicList = "OpenMusicList";
        public const string CloseMusicList = "CloseMusicList";
        public const string OpenDanceSceneSelect = "OpenDanceSceneSelect";
        public const string CloseDanceSceneSelect = "CloseDanceSceneSelect";
        public const string StartDance = "StartDance";
        public const string OpenVIP = "OpenVIP";
        public const string CloseVIP = "CloseVIP";
        public const string OpenVIPSetting = "OpenVIPSetting";
        public const string CloseVIPSetting = "CloseVIPSetting";
        public const string OpenChapter = "OpenChapter";
        public const string CloseChapter = "CloseChapter";
        public const string OpenSubchapter = "OpenSubchapter";
        public const string CloseSubchapter = "CloseSubchapter";
        public const string StartSubchapter = "StartSubchapter";
        public const string FinishSubchapter = "FinishSubchapter";
        public const string LotteryAward = "LotteryAward";
        public const string LotteryCloseAward = "LotteryCloseAward";
        public const string EnterSyntheticCategory1 = "EnterSyntheticCategory1_";
        public const string EnterSyntheticCategory2 = "EnterSyntheticCategory2_";
        public const string OpenSyntheticItem = "OpenSyntheticItem";     //打开合成窗口
        public const string SyntheticOverWithRecipe = "SyntheticOverWithRecipe";
        public const string PlayNondanceAction = "PlayNondanceAction";
        public const string SelectMusicHardship = "SelectMusicHardship";
        public const string EnterWorld = "EnterWorld";
        public const string OpenBabyInfo = "OpenBabyInfo";

        /// <summary>
        /// Bit set of completed system-guide types. A set bit stops CreateSystemGuides from
        /// building that type again. ActivateSystemGuide sets bits, ClearGuides and a failed
        /// UnmarshalData reset the mask to 0, and MarshalData writes it out.
        /// </summary>
        private uint m_guideMask = 0;

        /// <summary>
        /// Effect pools for arrow glitters (four entries, indexed by direction 0 to 3) and
        /// rectangle glitters (two entries). Both stay null until first needed and return to null
        /// after ReleaseGlitters.
        /// </summary>
        EffectPool[] buttonSpriteTriangle, buttonSpriteRectangle;

        /// <summary>
        /// State-event flags. SetStateEvent ORs in or clears the PlayerGuideStateEvent value as
        /// bits, and bit 0x200 runs opposite to TaskPanelOpened. SuspendAllGuides overwrites the
        /// whole mask with 0x200 alone.
        /// </summary>
        private uint m_ngMask = 0;

        /// <summary>
        /// System guides not yet completed, one per type. It stays null until CreateSystemGuides
        /// finds a template whose bit is clear, and each entry is removed when its guide completes.
        /// </summary>
        private Dictionary<Metadata.SystemPlayerGuideType, GuideEntry> m_dicSystemGuides;

        /// <summary>
        /// Backing store for PlayerGuideConfig, filled by the constructor and refilled by the
        /// getter if it is null.
        /// </summary>
        private Metadata.PlayerGuideConfig m_config;

        /// <summary>
        /// Time.time of the last NotifyGuides broadcast, compared with the next call to drop
        /// repeats within the same frame.
        /// </summary>
        private float buttonClickFrame = 0;

        private static PlayerGuideManager instance;

        /// <summary>
        /// Static, so one global guide is tracked apart from the instance's CurrentGuide; its
        /// setter reschedules guides when it goes from a guide to null.
        /// </summary>
        private static PlayerGuideBase selectedGuide;

        /// <summary>
        /// Parsed from the configured date string and converted to UTC. DateTime.Parse throws on an
        /// unparsable string, which would make the first Instance() call fail.
        /// </summary>
        public System.DateTime disableRoleCreateDate;

        private PlayerGuideBase m_currentGuide;

        /// <summary>
        /// Guides currently shown or stepping; TryTriggerEvent, NotifyGuides and
        /// StartGuidesForObject only reach guides in this list.
        /// </summary>
        private List<PlayerGuideBase> m_guides = new List<PlayerGuideBase>();
        /// <summary>
        /// Holds guides that were parked because TryStart or AdvanceStep failed, or frozen by
        /// SuspendAllGuides; ActivateReadyGuides and TheGuideExist move them back to m_guides when
        /// they can start.
        /// </summary>
        private List<PlayerGuideBase> m_finishedGuide = new List<PlayerGuideBase>();

        /// <summary>
        /// Private, so Instance() is the only way to create the manager; the config is loaded here
        /// through the property's private setter.
        /// </summary>
        private PlayerGuideManager()
        {
            PlayerGuideConfig = Metadata.Config.Item<Metadata.PlayerGuideConfig>();
            // ToUniversalTime treats a parsed value without an offset as local time, so when the
            // string has no offset the stored date depends on the device's time zone.
            disableRoleCreateDate = System.DateTime.Parse(PlayerGuideConfig.playerGuideDisableRoleCreateDate).ToUniversalTime();
        }

        /// <summary>
        /// Global switch checked only by ActivateTaskGuides, OnTaskAccepted, OnTaskAbandoned and
        /// OnTaskFinished; the triggering, notifying and system-guide paths ignore it.
        /// </summary>
        public static bool enabled = true;

        public void ClearGuides()
        {
            // Parked guides are dropped without Terminate, while running guides below are
            // terminated before the list is emptied.
            m_finishedGuide.Clear();
            foreach (PlayerGuideBase guide in m_guides)
            {
                guide.Terminate();
            }
            m_guides.Clear();

            // Zeroing the mask marks every system-guide type as not done, so the next
            // CreateSystemGuides rebuilds all of them.
            m_guideMask = 0;

            if (m_dicSystemGuides != null)
            {
                m_dicSystemGuides.Clear();
            }
            // Done last. If a global guide was set, its setter reschedules system guides and
            // retries parked ones, but the dictionary and lists are already empty, so nothing
            // starts.
            GlobalCurrentGuide = null;
        }

        /// <summary>
        /// 冻结引导
        /// </summary>
        public void SuspendAllGuides()
        {
            // Each running guide is reset and parked rather than terminated, so a later
            // ActivateReadyGuides can start it again.
            for (var i = 0; i < m_guides.Count; i++)
            {
                var guide = m_guides[i];
                guide.Reset();
                m_finishedGuide.Add(guide);
                if (CurrentGuide == guide)
                {
                    CurrentGuide = null;
                }
            }
            m_guides.Clear();
            // An assignment, not an OR: every other state flag is wiped and only 0x200 stays, the
            // same bit SetStateEvent clears when the task panel opens.
            m_ngMask = 0x200U;
        }

        public void OnWorldEntered()
        {
            // Only wait rooms set a hall flag, and only the Primary and Advanced hall kinds map to
            // one. SetStateEvent with true also runs ScheduleSystemGuide, so system guides can be
            // scheduled twice on this path.
            if (WorldBase.Current().WorldType() == Metadata.WorldType.WaitRoom)
            {
                switch (Game.Instance.RoomListHallType)
                {
                    case HallKind.Primary: SetStateEvent(Metadata.PlayerGuideStateEvent.NewhandWaitRoomEntered, true); break;
                    case HallKind.Advanced: SetStateEvent(Metadata.PlayerGuideStateEvent.NormalWaitRoomEntered, true); break;
                }
            }
            // Parked guides are retried first, so a parked guide that starts is already in
            // m_guides when TryActivateSystemGuide consults TheGuideExist.
            ActivateReadyGuides();
            ScheduleSystemGuide();
        }

        /// <summary>
        /// 尝试显示等待中的引导
        /// </summary>
        public void ActivateReadyGuides()
        {
            // Uses an index loop because started guides are removed in place, so i advances only
            // on failure. Example: with parked [A, B, C] where A and C start, A is removed (list
            // [B, C], i stays 0), B fails (i = 1) and C is removed. This leaves [B], and
            // CurrentGuide is C, the last guide started.
            var i = 0;
            while (i < m_finishedGuide.Count)
            {
                var guide = m_finishedGuide[i];
                if (guide.TryStart())
                {
                    m_finishedGuide.RemoveAt(i);
                    m_guides.Add(guide);
                    CurrentGuide = guide;
                }
                else
                {
                    i++;
                }
            }
        }

        public void StartGuideOnParent(GameObject obj)
        {
            // Root objects have no parent to use and are ignored; a parent that is itself a root
            // is ignored again by StartGuidesForObject.
            if (obj.transform.parent == null)
            {
                return;
            }
            var parentObj = obj.transform.parent.gameObject;
            DebugLog.Assert(parentObj != null);
            StartGuidesForObject(parentObj);
        }

        public void StartGuidesForObject(GameObject obj)
        {
            // Objects without a parent are skipped, so a root object never matches a glitter area.
            if (obj.transform.parent == null)
            {
                return;
            }

            // Guides compare their glitter areas against the full hierarchy path, such as
            // UIRoot/Shop/BuyButton.
            var objectName = GetObjectPath(obj);
            foreach (PlayerGuideBase guide in m_guides)
            {
                if (guide.HasGlitterArea(objectName))
                {
                    guide.DisableGlitters();
                    // The check is deferred because ShowNextGuide waits one frame first, so
                    // m_guides is not changed while this foreach runs. The step captured now lets
                    // it skip guides that advanced in the meantime.
                    Game.StartCoroutine(ShowNextGuide(guide, guide.GetStepIndex()));
                }
            }
        }

        public void StartGuide(PlayerGuideBase guide)
        {
            // Same deferred re-check as StartGuidesForObject, for one guide and without disabling
            // its glitters.
            Game.StartCoroutine(ShowNextGuide(guide, guide.GetStepIndex()));
        }

        public void ActivateTaskGuides()
        {
            if (!enabled)
                return;

            // Scans active tasks and stops at the first RewardGot or Acceptable task that has a
            // positive guide id with a guide template. Done tasks, tasks in other states and tasks
            // without a usable guide id are passed over.
            foreach (TaskEntry rate in TaskManager.GetInstance().GetActiveTasks().Values)
            {
                var template = Metadata.Template.GetValue(rate.GetTaskId()) as TaskRate;
                // Tasks whose reward was taken use awardGuideID; acceptable tasks below use
                // acceptGuideID.
                if (rate.GetStatus() == TaskState2.RewardGot)
                {
                    int guideTemplateId = template.awardGuideID;
                    if (guideTemplateId <= 0) continue;

                    PlayerGuideData pgdata = Metadata.Template.GetValue(guideTemplateId) as PlayerGuideData;
                    if (pgdata == null)
                        continue;
                    DebugLog.Assert(pgdata != null);

                    // TheGuideExist also tries to start a parked guide with this id, so an
                    // existing guide can resume here without a new one being made.
                    if (TheGuideExist(guideTemplateId) == false)
                    {
                        DebugLog.Assert(pgdata != null);
                        TaskGuide guide = new TaskGuide(pgdata, template);
                        // A new guide that cannot start now is parked, so a later
                        // ActivateReadyGuides or TheGuideExist call can start it.
                        if (guide.TryStart())
                        {
                            m_guides.Add(guide);
                            CurrentGuide = guide;
                        }
                        else
                        {
                            m_finishedGuide.Add(guide);
                            if (CurrentGuide == guide)
                            {
                                CurrentGuide = null;
                            }
                        }
                    }
                    // Reached whether or not a new guide was made, so one reward guide per call
                    // ends the scan.
                    break;

                }
                else if (rate.GetStatus() == TaskState2.Done)
                {
                    // Done tasks run the configured task-finish guides, and the loop goes on to
                    // later tasks, so one call can handle several done tasks before it stops.
                    this.OnTaskFinished(rate.GetTaskId());
                }
                else if (rate.GetStatus() == TaskState2.Acceptable)
                {

                    int guideTemplateId = template.acceptGuideID;
                    if (guideTemplateId <= 0)
                    {
                        continue;
                    }
                    PlayerGuideData pgdata = Metadata.Template.GetValue(guideTemplateId) as PlayerGuideData;
                    if (pgdata == null)
                        continue;
                    DebugLog.Assert(pgdata != null);

                    if (TheGuideExist(guideTemplateId) == false)
                    {
                        TaskGuide guide = new TaskGuide(pgdata, template);
                        if (guide.TryStart())
                        {
                            m_guides.Add(guide);
                            CurrentGuide = guide;
                        }
                        else
                        {
                            m_finishedGuide.Add(guide);
                            if (CurrentGuide == guide)
                            {
                                CurrentGuide = null;
                            }
                        }
                    }
                    else
                    {
                        // Every running guide with this id is terminated and started again.
                        // TryStart's result is not checked, so the guide stays in m_guides even if
                        // it fails to start.
                        int tempID = guideTemplateId;
                        foreach (var tempGuide in m_guides)
                        {
                            if (tempGuide.GuideId == tempID)
                            {
                                tempGuide.Terminate();
                                tempGuide.TryStart();
                            }
                        }
                    }
                    // As with rewards, the first acceptable task with a usable guide template ends
                    // the scan.
                    break;
                }
            }
        }

        /// <summary>
        /// 接取任务时检查并启动引导
        /// </summary>
        /// <param name="taskTemplateId"></param>
        public void OnTaskAccepted(int taskTemplateId)
        {

            if (!enabled)
                return;

            DebugLog.Log("TaskAccepted " + taskTemplateId);
            // Accepting a task uses playerGuideID, a different field from the acceptGuideID used
            // by ActivateTaskGuides, and builds a PriorityGuide bound to the task id.
            TaskRate template = Metadata.Template.GetValue(taskTemplateId) as TaskRate;
            // No guide is made when one with this id is already running or parked; TheGuideExist
            // may start the parked one instead.
            if ((template.playerGuideID > 0) && (TheGuideExist(template.playerGuideID) == false))
            {
                PlayerGuideData pgdata = Metadata.Template.GetValue(template.playerGuideID) as PlayerGuideData;
                DebugLog.Assert(pgdata != null);

                PriorityGuide guide = new PriorityGuide(pgdata, taskTemplateId);
                if (guide.TryStart())
                {
                    m_guides.Add(guide);
                    CurrentGuide = guide;
                }
                else
                {
                    m_finishedGuide.Add(guide);
                    if (CurrentGuide == guide)
                    {
                        CurrentGuide = null;
                    }
                }
            }
        }

        /// <summary>
        /// 放弃接取任务时检查并删除引导
        /// </summary>
        /// <param name="taskTemplateId"></param>
        public void OnTaskAbandoned(int taskTemplateId)
        {

            if (!enabled)
                return;

            DebugLog.Log("TaskAbandoned " + taskTemplateId);

            TaskRate template = Metadata.Template.GetValue(taskTemplateId) as TaskRate;
            // Records whether a running guide was removed; that alone decides whether parked
            // guides are retried at the end.
            bool hasFindGuide = false;
            if (template.playerGuideID > 0)
            {
                PlayerGuideData playerGuideData = Metadata.Template.GetValue(template.playerGuideID) as PlayerGuideData;

                // Only the first running guide and the first parked guide with the matching id are
                // removed; the running one is terminated, the parked one is just dropped.
                for (int i = 0; i != m_guides.Count; i++)
                {
                    if (m_guides[i].GuideId == playerGuideData.id)
                    {
                        PlayerGuideBase guide = m_guides[i];
                        guide.Terminate();
                        hasFindGuide = true;
                        m_guides.RemoveAt(i);
                        if (CurrentGuide == guide)
                        {
                            CurrentGuide = null;
                        }
                        break;
                    }
                }

                for (int i = 0; i != m_finishedGuide.Count; i++)
                {
                    if (m_finishedGuide[i].GuideId == playerGuideData.id)
                    {
                        m_finishedGuide.RemoveAt(i);
                        break;
                    }
                }
            }

            // Re-evaluated after the removal so another task's guide can take over. The parked
            // retry comes afterwards, once the guides this call creates or parks are already in
            // the lists.
            ActivateTaskGuides();
            //一定要放到检测的后面
            if (hasFindGuide)
            {
                ActivateReadyGuides();
            }
        }

        public void OnTaskFinished(int taskTemplateId)
        {
            if (!enabled)
                return;

            // Every config entry for this task is processed, so several guides and URLs can belong
            // to one task id.
            foreach (Metadata.PlayerGuideConfig.TaskFinishedGuide finishedGuide in PlayerGuideConfig.taskFinishedGuides)
            {
                if (taskTemplateId != finishedGuide.taskID)
                {
                    continue;
                }
                if (TheGuideExist(finishedGuide.guideID) == false)
                {
                    PlayerGuideData pgdata = Metadata.Template.GetValue(finishedGuide.guideID) as PlayerGuideData;
                    DebugLog.Assert(pgdata != null);
                    // Config-driven guides are plain PlayerGuideBase objects, not tied to a task.
                    PlayerGuideBase guide = new PlayerGuideBase(pgdata);
                    if (guide.TryStart())
                    {
                        m_guides.Add(guide);
                        CurrentGuide = guide;
                    }
                    else
                    {
                        m_finishedGuide.Add(guide);
                        if (CurrentGuide == guide)
                        {
                            CurrentGuide = null;
                        }
                    }
                }

                // The URL is opened whenever the entry matches, even when its guide already
                // existed.
                if (finishedGuide.notifyUrl != null)
                {
                    WWWManager.OpenUrl(finishedGuide.notifyUrl);
                }
            }
        }

        /// <summary>
        /// 通过点击所有button广播button的name
        /// </summary>
        /// <param name="myEvent"></param>
        public void NotifyGuides(string myEvent)
        {
            // Time.time is fixed within a frame, so a second broadcast in the same frame gives a
            // difference of 0 and is dropped; two clicks both seen at 12.5 s reach guides once. A
            // call at Time.time 0 before any broadcast is dropped too, since buttonClickFrame
            // starts at 0.
            if ((Time.time - buttonClickFrame) < 1e-06f)
            {
                return;
            }
            // Only running guides get the event; parked guides never see it.
            foreach (PlayerGuideBase guide in m_guides)
            {
                guide.ApplyListGlitter(myEvent);
            }
            buttonClickFrame = Time.time;
        }

        public bool TryTriggerEvent(string eventName)
        {
            // Returns true only when a matching guide moved on to a further step. A guide
            // finishing on its last step sets shouldShowNext but does not set this result.
            bool hadHandled = false;
            int i = 0;
            bool shouldShowNext = false;
            // i is not advanced after a removal, because RemoveAt shifts the next guide into slot
            // i. Example: with [A on its last step, B mid-way] both matching, A is removed (list
            // [B], i = 0), then B advances and counts as handled (i = 1). The call returns true
            // and retries parked guides.
            while (i < m_guides.Count)
            {
                PlayerGuideBase guide = m_guides[i];
                if (guide.MatchesTriggerArea(eventName))
                {
                    Debug.Log("~~~~~~~~~~~~~~~~~~~~~~Trigger event for guide " + guide.GuideId + " success!");
                    // Progress is reported before the step changes, for last and ordinary steps
                    // alike.
                    guide.SendProgress(false);
                    if (guide.IsLastStep())
                    {
                        guide.Terminate();
                        shouldShowNext = true;
                        m_guides.RemoveAt(i);
                        if (CurrentGuide == guide)
                        {
                            CurrentGuide = null;
                        }
                        continue;
                    }

                    // A guide that cannot advance is parked, not terminated, so
                    // ActivateReadyGuides may resume it.
                    if (!guide.AdvanceStep())
                    {
                        m_guides.RemoveAt(i);
                        m_finishedGuide.Add(guide);
                        if (CurrentGuide == guide)
                        {
                            CurrentGuide = null;
                        }
                        continue;
                    }
                    hadHandled = true;
                }
                i++;
            }
            // Parked guides are retried only when a guide finished, not when one was merely
            // parked.
            if (shouldShowNext)
            {
                ActivateReadyGuides();
            }
            return hadHandled;
        }

        public bool TryTriggerEventOnObject(GameObject obj)
        {
            string name = GetObjectPath(obj);
            return TryTriggerEvent(name);
        }

        // 改变变量
        public void SetStateEvent(Metadata.PlayerGuideStateEvent evt, bool val)
        {
            // true ORs the event's value into m_ngMask and reschedules system guides; false only
            // clears those bits and reschedules nothing.
            if (val)
            {
                m_ngMask |= (uint)evt;
                AddOrRemoveSystemGuideDependingOnEvent(evt, val);//系统引导
            }
            else
            {
                m_ngMask &= ~(uint)evt;
            }
            // Bit 0x200 runs opposite to the task panel: opening the panel clears it and closing
            // the panel sets it, matching the 0x200 that SuspendAllGuides leaves.
            if (evt == Metadata.PlayerGuideStateEvent.TaskPanelOpened)
            {
                if (val)
                {
                    m_ngMask &= ~0x200U;
                }
                else
                {
                    m_ngMask |= 0x200U;
                }
            }
        }

        public void ReleaseGlitters()
        {
            // Each pooled entry is freed and both arrays are dropped, so the next glitter request
            // reloads the pools from the prefab arrays.
            if (buttonSpriteRectangle != null)
            {
                for (int i = 0; i < buttonSpriteRectangle.Length; i++)
                {
                    if (buttonSpriteRectangle[i] != null)
                    {
                        buttonSpriteRectangle[i].Free();
                        buttonSpriteRectangle[i] = null;
                    }
                }
            }
            buttonSpriteRectangle = null;

            if (buttonSpriteTriangle != null)
            {
                for (int i = 0; i < buttonSpriteTriangle.Length; i++)
                {
                    if (buttonSpriteTriangle[i] != null)
                    {
                        buttonSpriteTriangle[i].Free();
                        buttonSpriteTriangle[i] = null;
                    }
                }
            }
            buttonSpriteTriangle = null;
        }

        /// <summary>
        /// 给一个gameobject生成箭头
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="forceType"></param>
        /// <returns></returns>
        public GameObject GetDirectionalGlitter(GameObject obj, byte forceType)
        {
            // forceType packs two choices. Its high nibble forces an arrow direction here, and its
            // low nibble picks a rectangle pool in GetGlitter; 0x31 means direction 3 and
            // rectangle pool 1. A high nibble of 0 means no override, so direction 0 cannot be
            // forced.
            forceType = (byte)(forceType >> 4);
            // An arrow already under obj is reused. A rectangle (Alternate) child does not count,
            // and only the first glitter found is checked.
            MBPlayerGuideGlitter glitter = obj.GetComponentInChildren<MBPlayerGuideGlitter>();
            if (glitter != null)
            {
                if (glitter.type == MBPlayerGuideGlitter.GlitterKind.Normal)
                    return glitter.gameObject;
            }

            if (buttonSpriteTriangle == null)
            {
                LoadTriangleSprite();
            }
            // Placement depends on the collider's centre and size, so obj is expected to carry a
            // BoxCollider.
            var boxCollider = obj.collider as BoxCollider;
            Vector3 objPos = obj.transform.TransformPoint(boxCollider.center);
            // The centre is turned into screen pixels and shifted so that the screen centre
            // becomes the origin.
            objPos = DialogManager.Instance().UiCamera.WorldToScreenPoint(objPos);
            objPos.x -= DialogManager.Instance().UiCamera.pixelWidth / 2f;
            objPos.y -= DialogManager.Instance().UiCamera.pixelHeight / 2f;
            int direction = 0;
            // sX and sY measure how far the point is from the nearer edge on each axis: 0 on the
            // edge, more negative towards the middle. Example: on a 1000×800 screen, an object at
            // pixel (900, 400) is (400, 0) after centring, so sX = -100 and sY = -400. sX < sY is
            // false, so the side branch picks direction 1, and no tilt is added because sY is
            // below -50.
            float sX = Mathf.Abs(objPos.x) - DialogManager.Instance().UiCamera.pixelWidth / 2f;
            float sY = Mathf.Abs(objPos.y) - DialogManager.Instance().UiCamera.pixelHeight / 2f;
            float deltaAngle = 0f;//旋转角度偏移
            float deltaPosOffsetX = -50;//阈值 
            float deltaPosX = 0f;
            float deltaPosY = 0f;
            // sX < sY means the object is nearer the top or bottom edge than the sides, so a
            // vertical arrow is chosen: 3 below the screen centre, 2 above.
            if (sX < sY)
            {
                //指向上下边
                if (objPos.y < 0f) direction = 3;
                else direction = 2;

                // When the object is also within 50 pixels of a side, it sits in a corner. The
                // arrow tilts by 45 degrees, with the sign taken from the quadrant, and shifts
                // half the collider width towards the screen centre.
                if (sX > deltaPosOffsetX)
                {

                    if ((objPos.x * objPos.y) < 0f)
                    {
                        deltaAngle = 45;
                    }
                    else
                    {
                        deltaAngle = -45;
                    }

                    if (objPos.x < 0f)
                    {
                        deltaPosX = (boxCollider.size.x) / 2f;
                    }
                    else
                    {
                        deltaPosX = -(boxCollider.size.x) / 2;
                    }
                }
            }
            else
            {
                //指向左右边
                if (objPos.x < 0f) direction = 0;
                else direction = 1;
                // Same corner rule for side arrows. A point within 50 pixels of the top or bottom
                // tilts the arrow 45 degrees, with the sign reversed from the vertical branch, and
                // shifts it half the collider height towards the screen centre.
                if (sY > deltaPosOffsetX)
                {
                    if ((objPos.x * objPos.y) < 0f)
                    {
                        deltaAngle = -45;
                    }
                    else
                    {
                        deltaAngle = 45f;
                    }
                    if (objPos.y < 0)
                    {
                        deltaPosY = boxCollider.size.y / 2;
                    }
                    else
                    {
                        deltaPosY = -boxCollider.size.y / 2;
                    }
                }
            }

            // Still null when the arrow prefab array was missing.
            if (buttonSpriteTriangle == null)
                return null;
            if (buttonSpriteTriangle[direction] == null)
            {
                LoadRectangleSprite();
                if (buttonSpriteTriangle[direction] == null)
                    return null;
            }

            // A forced direction replaces the computed one and drops the tilt and shift, so the
            // arrow sits squarely on the edge.
            if (forceType != 0)
            {
                direction = forceType;
                deltaAngle = 0;
                deltaPosY = 0;
                deltaPosX = 0;
            }
            // If no arrow is obtained, the null check below skips all setup and null is returned.
            GameObject dragThis = buttonSpriteTriangle[direction].Pop(null);

            if (null != dragThis)
            {
                // Marked Normal so that the next call on this object finds and reuses it.
                ExtendedGameObject.SetDefaultComponent<MBPlayerGuideGlitter>(dragThis).type = MBPlayerGuideGlitter.GlitterKind.Normal;
                Transform thisTransform = dragThis.transform;
                thisTransform.parent = obj.transform;
                NGUITools.SetLayer(dragThis, obj.layer);
                dragThis.transform.localPosition = Vector3.zero;

                Vector3 posOffset = Vector3.zero;
                // The arrow goes at the midpoint of one collider edge, 10 units back on z: 0
                // right, 1 left, 2 bottom, 3 top. A forced direction outside 0 to 3 leaves it at
                // the local origin.
                if (boxCollider != null)
                {
                    switch (direction)
                    {
                        case 0:
                            posOffset = new Vector3(boxCollider.center.x + (boxCollider.size.x) / 2, boxCollider.center.y, -10);
                            break;
                        case 1:
                            posOffset = new Vector3(boxCollider.center.x - (boxCollider.size.x) / 2, boxCollider.center.y, -10);
                            break;
                        case 2:
                            posOffset = new Vector3(boxCollider.center.x, boxCollider.center.y - (boxCollider.size.y) / 2, -10);
                            break;
                        case 3:
                            posOffset = new Vector3(boxCollider.center.x, boxCollider.center.y + (boxCollider.size.y) / 2, -10);
                            break;
                    }
                }
                // Corner shifts are added after the edge placement; both are 0 when a direction
                // was forced.
                posOffset.x += deltaPosX;
                posOffset.y += deltaPosY;
                dragThis.transform.localPosition = posOffset;

                dragThis.transform.localScale = Vector3.one;
                // Scale is reset to 1, and the corner tilt is applied as a z rotation.
                dragThis.transform.localRotation = Quaternion.Euler(0f, 0f, deltaAngle);
            }
            return dragThis;
        }

        /// <summary>
        /// 给一个gameobject生成矩形
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="forceType"></param>
        /// <returns></returns>
        public GameObject GetGlitter(GameObject obj, byte forceType)
        {
            // Only the low nibble counts here. With two rectangle pools loaded, it must be 0 or 1,
            // or the array index is out of range.
            forceType = (byte)(forceType & 0x0F);
            // An existing Alternate glitter is reused; an arrow child is not.
            MBPlayerGuideGlitter glitter = obj.GetComponentInChildren<MBPlayerGuideGlitter>();
            if (glitter != null)
            {
                if (glitter.type == MBPlayerGuideGlitter.GlitterKind.Alternate)
                    return glitter.gameObject;
            }
            if (buttonSpriteRectangle == null)
            {
                LoadRectangleSprite();
            }
            if (buttonSpriteRectangle == null)
                return null;
            // A missing pool slot triggers one reload before the method gives up with null.
            if (buttonSpriteRectangle[forceType] == null)
            {
                LoadRectangleSprite();
                if (buttonSpriteRectangle[forceType] == null)
                    return null;
            }
            GameObject obj2 = buttonSpriteRectangle[forceType].Pop(null);

            if (null != obj2)
            {
                ExtendedGameObject.SetDefaultComponent<MBPlayerGuideGlitter>(obj2).type = MBPlayerGuideGlitter.GlitterKind.Alternate;
                Transform thisTransform = obj2.transform;
                thisTransform.parent = obj.transform;
                NGUITools.SetLayer(obj2, obj.layer);
                obj2.transform.localPosition = Vector3.zero;
                // The rectangle covers the collider by being centred on it and scaled to its size;
                // a 200×60 collider gives scale (200, 60, 1).
                var boxCollider = obj.collider as BoxCollider;
                obj2.transform.localPosition = boxCollider.center;
                obj2.transform.localRotation = Quaternion.identity;
                obj2.transform.localScale = new Vector3(boxCollider.size.x, boxCollider.size.y, 1);
                // Runs after parenting, so the new rectangle moves to the UI2 layer together with
                // the whole target hierarchy.
                ExtendedGameObject.SetLayerRecursively(obj, LayerMask.NameToLayer("UI2"));
            }

            return obj2;
        }

        public void RecycleGlitter(GameObject obj)
        {
            // Hands the glitter back through the pool extension rather than destroying it
            // outright.
            GameObjectExtensionDestroyByPool.DestroyByPool(obj);
        }

        /// <summary>
        /// Coroutine run when a system guide completes. Its bit is written into m_guideMask, which
        /// is saved through MarshalData. The guide is then dropped from the dictionary so
        /// CreateSystemGuides will not rebuild it.
        /// </summary>
        public IEnumerator ActivateSystemGuide(GuideEntry guide)
        {
            // The bit is set first, so MatchesEndType and MatchesStartType below see this guide as
            // complete.
            m_guideMask |= (uint)guide.GetSystemGuideType();
            m_dicSystemGuides.Remove(guide.GetSystemGuideType());
            PlayerGuideManager2.GetInstance().UnregisterGuide(guide);
            // Waits one frame before re-evaluating the other system guides.
            yield return null;

            // Candidates are copied into lists first, since the cascade at the end removes
            // dictionary entries.
            var beforeUpdateList = new List<GuideEntry>();
            var waitAddList = new List<GuideEntry>();
            foreach (GuideEntry sg in m_dicSystemGuides.Values)
                if (sg.MatchesEndType(m_guideMask))
                    beforeUpdateList.Add(sg);

            foreach (GuideEntry sg in m_dicSystemGuides.Values)
                if (sg.MatchesStartType(m_guideMask))
                    waitAddList.Add(sg);

            // Guides whose end condition the new mask meets are stopped, taken out of both lists
            // and unregistered from PlayerGuideManager2.
            foreach (var oldGuide in beforeUpdateList)
            {
                oldGuide.Terminate();
                m_guides.Remove(oldGuide);
                m_finishedGuide.Remove(oldGuide);
                if (CurrentGuide == oldGuide)
                {
                    CurrentGuide = null;
                }
                PlayerGuideManager2.GetInstance().UnregisterGuide(oldGuide);
            }

            foreach (GuideEntry sg in waitAddList)
            {
                // Guides just ended are skipped and running ones left alone. The rest go into
                // m_guides even if TryStart fails, unlike other paths that park a guide that
                // cannot start.
                if (!beforeUpdateList.Contains(sg) && !m_guides.Contains(sg))
                {
                    m_finishedGuide.Remove(sg);
                    m_guides.Add(sg);
                    if (sg.TryStart())
                    {
                        CurrentGuide = sg;
                    }
                }
            }

            // Each ended guide is completed through this same coroutine, so its bit is set too and
            // can end or start further guides a frame later: A completing can end B, and B's bit
            // can then end C.
            foreach (GuideEntry sg in beforeUpdateList)
            {
                Game.StartCoroutine(ActivateSystemGuide(sg));
            }
            // Saves after the mask changes so the new bits are stored through MarshalData.
            CustomizeData.Instance.Save();

            ActivateReadyGuides();
        }

        //协议
        public void UnmarshalData(LANRAREL.Common.OctetsStream os, uint index)
        {
            // Any exception while reading resets the mask to 0, so every system-guide type counts
            // as not done and is rebuilt below.
            try
            {
                m_guideMask = os.unmarshal_uint();
            }
            catch
            {
                m_guideMask = 0;
            }
            CreateSystemGuides();
        }

        /// <summary>
        /// 系统引导
        /// </summary>
        /// <param name="os"></param>
        /// <returns></returns>
        public LANRAREL.Common.OctetsStream MarshalData(LANRAREL.Common.OctetsStream os)
        {
            // Only m_guideMask is written; the guide lists and m_ngMask are not part of this data.
            return os.marshal(m_guideMask);
        }

        public void CreateSystemGuides()
        {
            // Each template whose type bits are all clear in the mask gets a new GuideEntry. For
            // example, with mask 0b0101 a type of 0b0010 is built and a type of 0b0100 is skipped;
            // any shared bit is enough to skip a type.
            foreach (Metadata.SystemPlayerGuideTemplate template in Metadata.Template.Items<Metadata.SystemPlayerGuideTemplate>())
            {
                if ((m_guideMask & (uint)template.system_guide_type) == 0)
                {
                    // Created only when some template qualifies, so it stays null when every type
                    // is done, and the null checks elsewhere then do nothing.
                    if (m_dicSystemGuides == null)
                    {
                        m_dicSystemGuides = new Dictionary<Metadata.SystemPlayerGuideType, GuideEntry>();
                    }

                    Debug.Log("~~~~~~~~~~~~~~~Create System Guides:" + template.name);
                    // Replaces any entry already stored for this type and registers the new one
                    // with PlayerGuideManager2.
                    m_dicSystemGuides[template.system_guide_type] = new GuideEntry(template);
                    PlayerGuideManager2.GetInstance().RegisterGuide(m_dicSystemGuides[template.system_guide_type]);
                }
            }
        }

        public void UpdateSystemGuide(GuideEntry guide)
        {
            // A guide is running when its step index is 0 or more. A satisfied guide that is not
            // running is offered for start. Any running guide is stopped, satisfied or not. An
            // unsatisfied guide that is not running is left as is.
            if (guide.HasStatusSatisfied() && guide.GetStepIndex() < 0)
            {
                TryActivateSystemGuide(guide);
            }
            else if (guide.GetStepIndex() >= 0)
            {
                // The guide is removed from both lists, and parked guides are retried right after.
                guide.Terminate();
                m_guides.Remove(guide);
                m_finishedGuide.Remove(guide);
                if (CurrentGuide == guide)
                {
                    CurrentGuide = null;
                }
                ActivateReadyGuides();
            }
        }

        public void TryActivateSystemGuide(GuideEntry guide)
        {
            // Starts only when the mask meets the guide's start condition and no guide with its id
            // is running or parked; TheGuideExist may itself start a parked copy.
            if (guide.MatchesStartType(m_guideMask) && !TheGuideExist(guide.GuideId))
            {
                // A guide that fails to start is parked once; the Contains check keeps it from
                // being listed twice.
                if (!m_guides.Contains(guide) && guide.TryStart())
                {
                    m_guides.Add(guide);
                    CurrentGuide = guide;
                }
                else if (!m_finishedGuide.Contains(guide))
                {
                    m_finishedGuide.Add(guide);
                    if (CurrentGuide == guide)
                    {
                        CurrentGuide = null;
                    }
                }
            }
        }

        /// <summary>
        /// 检查系统引导
        /// </summary>
        void ScheduleSystemGuide()
        {
            // Nothing to schedule until CreateSystemGuides has built a dictionary.
            if (m_dicSystemGuides == null)
            {
                return;
            }

            foreach (var kv in m_dicSystemGuides)
            {
                GuideEntry guide = kv.Value;
                // A null entry ends the whole pass, so guides enumerated after it are not tried in
                // this call.
                if (guide == null)
                {
                    return;
                }

                TryActivateSystemGuide(guide);
            }
        }

        /// <summary>
        /// 系统引导 改变变量时更新引导
        /// </summary>
        /// <param name="evt"></param>
        /// <param name="val"></param>
        private void AddOrRemoveSystemGuideDependingOnEvent(Metadata.PlayerGuideStateEvent evt, bool val)
        {
            // evt and val are not consulted: any state event set to true reschedules every system
            // guide.
            if (m_dicSystemGuides == null)
                return;

            ScheduleSystemGuide();
        }

        private bool TheGuideExist(int id)
        {
            // Besides answering, this has a side effect: a parked guide with the id is tried and
            // moved to m_guides if it starts. A parked match returns true even when that start
            // fails.
            foreach (PlayerGuideBase guide in m_guides)
            {
                if (guide.GuideId == id)
                {
                    return true;
                }
            }

            for (int i = 0; i != m_finishedGuide.Count; i++)
            {
                if (m_finishedGuide[i].GuideId == id)
                {
                    PlayerGuideBase guide = m_finishedGuide[i];
                    if (guide.TryStart())
                    {
                        m_finishedGuide.RemoveAt(i);
                        m_guides.Add(guide);
                        CurrentGuide = guide;
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Guide被新的UI界面打断了当前的引导，这时候等待一帧后再检查
        /// </summary>
        private IEnumerator ShowNextGuide(PlayerGuideBase guide, int stepWhenInterrupt)
        {
            // The one-frame wait lets a click handled this frame advance the guide first.
            yield return null;

            // Acts only if the guide was not parked in the meantime and is still on the captured
            // step; a guide that advanced is left alone.
            if (!m_finishedGuide.Contains(guide) && guide.GetStepIndex() == stepWhenInterrupt)
            {
                guide.Suspend();
                // Suspend followed by TryStart re-shows the current step; if that fails and the
                // guide is still running, it is parked.
                if (!guide.TryStart() && m_guides.Contains(guide))
                {
                    m_guides.Remove(guide);
                    m_finishedGuide.Add(guide);
                    if (CurrentGuide == guide)
                    {
                        CurrentGuide = null;
                    }
                }
            }
        }

        //加载
        private void LoadRectangleSprite()
        {
            // Both rectangle pools come from the first two entries of Panels, so that array needs
            // at least two.
            GameObject[] sprites = CommonPrefabs.Instance.Panels;
            if (sprites == null)
            {
                return;
            }
            List<EffectPool> list = new List<EffectPool>();
            list.Add(EffectPool.Create(sprites[0]));
            list.Add(EffectPool.Create(sprites[1]));

            buttonSpriteRectangle = list.ToArray();
        }

        private void LoadTriangleSprite()
        {
            // Four arrow pools, one per direction index 0 to 3, taken in order from the first four
            // Cameras entries.
            GameObject[] sprites = CommonPrefabs.Instance.Cameras;
            if (sprites == null)
            {
                return;
            }
            byte[] sArr = new byte[] { 0, 1, 2, 3 };

            List<EffectPool> list = new List<EffectPool>();
            for (int i = 0; i < sArr.Length; i++)
                list.Add(EffectPool.Create(sprites[sArr[i]]));

            buttonSpriteTriangle = list.ToArray();
        }

        public static string GetObjectPath(GameObject obj)
        {
            // Builds the path root first by prepending each ancestor: BuyButton under Shop under
            // UIRoot gives UIRoot/Shop/BuyButton. This string is the event name for
            // TryTriggerEvent and the key for glitter areas.
            var result = obj.name;

            while (obj.transform.parent != null)
            {
                obj = obj.transform.parent.gameObject;
                result = obj.name + "/" + result;
            }

            return result;
        }

        public bool IsGuideRunning()
        {
            // A current guide with a negative step index counts as not running.
            return CurrentGuide != null && !(CurrentGuide.GetStepIndex() < 0);
        }

        public uint GuideFlags
        {
            get
            {
                return m_guideMask;
            }
        }

        public uint StateFlags
        {
            get
            {
                return m_ngMask;
            }
        }

        public PlayerGuideBase CurrentGuide
        {
            // Plain field access with no side effects, unlike GlobalCurrentGuide.
            get { return m_currentGuide; }
            set { m_currentGuide = value; }
        }

        public Metadata.PlayerGuideConfig PlayerGuideConfig
        {
            get
            {
                // Loads the config again if it is still null.
                if (null == m_config)
                    m_config = Metadata.Config.Item<Metadata.PlayerGuideConfig>();
                return m_config;
            }
            private set { m_config = value; }
        }

        public static PlayerGuideManager Instance()
        {
            // Created on first call; the constructor parses the config date, so a bad date string
            // surfaces here.
            if (instance == null)
                instance = new PlayerGuideManager();
            return instance;
        }

        public static PlayerGuideBase GlobalCurrentGuide
        {
            get { return selectedGuide; }
            set
            {
                // Only a change from a guide to null reschedules system guides and retries parked
                // guides; any other assignment just stores the value.
                if (selectedGuide != null && value == null)
                {
                    selectedGuide = value;
                    Instance().ScheduleSystemGuide();
                    Instance().ActivateReadyGuides();
                }
                else
                {
                    selectedGuide = value;
                }
            }
        }
    }
}
