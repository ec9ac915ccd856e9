/*
 * Keeps one shared instance that tracks the running tutorial, three finish flags that are saved,
 * and four pending flags that live only in memory. BeginTutorial asks TutorialRunner for a runner
 * for the game mode and falls back on the start type, and EndTutorial calls Finish and drops the
 * controller. MarshalData and UnmarshalData move the finish flags in a fixed order, and the two
 * finish setters save customize data at once. Confirm popups send OK to private handlers: one
 * finishes the current tutorial, the other starts StarNormal or leaves a wait room first.
 */
using System;
using System.Collections.Generic;

using ActivityControllers;
using App.Layout;
using DanceGame;
using Gameplay;
using ListItems;
using Metadata;

using UnityEngine;

namespace Activities
{
    /// <summary>
    /// Singleton that holds the active tutorial and the stored completion flags. It saves and loads
    /// those flags as customize data.
    /// </summary>
    internal class TutorialManager : ICustomizeSection
    {
        /// <summary>
        /// Only the three finish flags are marshalled; every other field is rebuilt at run time.
        /// </summary>
        private bool mFinishBubbleTutorial;
        /// <summary>
        /// Backs IsBubbleFinished and SetBubbleFinished; TutorialRunner sets it when a StarTouch
        /// tutorial finishes.
        /// </summary>
        private bool mFinishInitTutorial;
        /// <summary>
        /// Backs IsSkipTutorial; a finished StarNormal tutorial sets it, and while it is true
        /// CheckStarNormalStart shows no prompt.
        /// </summary>
        private bool mFinishGuardTutorial;
        /// <summary>
        /// Null whenever no tutorial is running; HasTutorial, IsTutorialActive and the interrupt
        /// path test or use it.
        /// </summary>
        private TutorialBase mTutorialController;
        /// <summary>
        /// The static initializer runs the private constructor once, so the configs below are read
        /// a single time.
        /// </summary>
        private static readonly TutorialManager ins = new TutorialManager();
        private TutorialConfig mTutorialConfig;
        private BubbleTutorialConfig mBubbleTutorialConfig;
        private WaitHallConfig mWaitHallConfig;
        /// <summary>
        /// These pending flags are only stored and returned here; StartStarNormalTutorial sets the
        /// bubble one before leaving a wait room.
        /// </summary>
        private bool mNpcPending;
        private bool mBubblePending;
        private bool mWaitHallPending;
        private bool mHintPending;

        private TutorialManager()
        {
            // CreateNpc takes the NPC name, gender and equipment from this config.
            this.mTutorialConfig = Config.Item<global::Metadata.TutorialConfig>();
            this.mBubbleTutorialConfig = Config.Item<global::Metadata.BubbleTutorialConfig>();
            this.mWaitHallConfig = Config.Item<global::Metadata.WaitHallConfig>();
        }

        /// <summary>
        /// A template runner for the mode comes first. Only if there is none does GuessEntering
        /// fall back to DanceTutorial.
        /// </summary>
        public void BeginTutorial(e_StartType startType, Metadata.GameMode gameMode)
        {

            // A controller held from an earlier call is replaced here without its Finish being
            // run; EndTutorial is the path that runs Finish.
            this.mTutorialController = null;
            TutorialRunner.SetGameMode(gameMode);
            // SetGameMode clears CurrentState and then sets it only when a template exists for the
            // mode, so null here means the mode has no template.
            this.mTutorialController = TutorialRunner.CurrentState;
            if (this.mTutorialController == null)
            {
                // Start types other than GuessEntering leave the controller null, so nothing
                // starts and HasTutorial stays false.
                switch(startType)
                {
                    case e_StartType.GuessEntering:
                        this.mTutorialController = new DanceTutorial();
                        break;
                    default:
                        break;
                }
            }
            // For a runner, Start leads to OnStart, which loads the tutorial hall config and
            // begins preloading.
            if (mTutorialController != null)
                mTutorialController.Start();
        }
        public void EndTutorial()
        {
            // Finish sends the exit flow event, starts the restore coroutine and calls OnStop; the
            // field is cleared only after Finish returns.
            if (this.mTutorialController != null)
                this.mTutorialController.Finish();
            this.mTutorialController = null;
        }

        /// <summary>
        /// Asks for confirmation only when the template has a non-empty interruptConfirm text.
        /// Otherwise nothing happens.
        /// </summary>
        public void ConfirmInterrupt()
        {
            if (this.HasTutorial())
            {
                string message = null;

                // The base GetTemplate returns null and the cast gives null for other types, so
                // only a template-based runner can supply a message.
                TutorialTemplate template = this.CurrentTutorial().GetTemplate() as TutorialTemplate;
                if (template != null)
                {
                    message = template.interruptConfirm;
                }

                if (!String.IsNullOrEmpty(message))
                {
                    PopupMessage popup = SysMessageController.Popup(message, PopupMessage.MessageBoxStyle.Confirm);
                    // Only OK is wired, so cancelling leaves the tutorial running.
                    popup.OnOk = new PopupMessage.MessageCallback(this.OnInterruptConfirmed);
                }
            }
        }
        public void CreateNpc()
        {
            LocalPlayer player = new LocalPlayer(this.mTutorialConfig.npcName, Gender.Female);
            // The NPC is given id 1 and display level 0.
            player.SetId(1L);
            player.DisplayLevel(0);
            
            RoomState.GetInstance().SetRoomKind(PlayerRole.Solo);
            
            // The rank board gets an entry for the local player with a score of 0.
            RankPlayer rank = new RankPlayer();
            rank.RoleId = LocalPlayer.GetInstance().GetId();
            rank.Name = LocalPlayer.GetInstance().DisplayName();
            rank.Gender = (sbyte)LocalPlayer.GetInstance().CurrentGender();
            rank.Level = (sbyte)LocalPlayer.GetInstance().DisplayLevel();
            rank.Score = 0;
            // The rank entry describes the local player, not the NPC built above.
            NoteRegistry.GetInstance().AddPlayer(rank);

            // The builder uses npcGender from the config, while the player object itself is
            // created as Female.
            AvatarBuilder equip = new AvatarBuilder(this.mTutorialConfig.npcGender);

            List<ItemDisplay> equipWeapons = new List<ItemDisplay>();
            foreach (Metadata.EquipInfo info in this.mTutorialConfig.equips)
            {
                // Each equip id adds its items to the builder, and the displays it returns are
                // collected so they can be destroyed below.
                equipWeapons.AddRange(equip.AddItemByIdReplacing(info.id));
            }

            player.ActiveController(equip);

            // The item displays returned by the builder are destroyed once the builder has been
            // assigned.
            foreach(ItemDisplay weapon in equipWeapons)
            {
                weapon.DestroyObject();
                weapon.Dispose();
            }
        }

        public bool HasTutorial()
        {
            return !(null == this.mTutorialController);
        }
        /// <summary>
        /// Read order must match MarshalData: bubble, guard, init. Data older than version 2 has no
        /// guard flag. A read error resets all three flags.
        /// </summary>
        public void UnmarshalData(LANRAREL.Common.OctetsStream reader, uint ownerVersion)
        {
            try
            {
                this.mFinishBubbleTutorial = reader.unmarshal_boolean();
                // Example: with ownerVersion 1 only two booleans are read, bubble then init, and
                // the guard flag becomes false.
                if (ownerVersion >= 2)
                    this.mFinishGuardTutorial = reader.unmarshal_boolean();
                else
                    this.mFinishGuardTutorial = false;
                this.mFinishInitTutorial = reader.unmarshal_boolean();
                DebugLog.Log("SetCustomizeData _isFinishBubbleTutorial = {0}", this.mFinishBubbleTutorial.ToString());
            }
            catch
            {
                // A failure partway also drops values already read; if the bubble flag was read as
                // true and the next read throws, it ends up false.
                this.mFinishInitTutorial = false;
                this.mFinishBubbleTutorial = false;
                this.mFinishGuardTutorial = false;
            }
        }

        public LANRAREL.Common.OctetsStream MarshalData(LANRAREL.Common.OctetsStream writer)
        {
            // All three flags are always written, so the data has the version-2 layout that
            // UnmarshalData expects when ownerVersion is at least 2.
            return writer.marshal(this.mFinishBubbleTutorial).marshal(this.mFinishGuardTutorial).marshal(this.mFinishInitTutorial);
        }

        public void ClearState()
        {
        }

        public bool CheckStarNormalStart(int? subChapter)
        {
            TutorialConditionConfig config = Config.Item<TutorialConditionConfig>();
            if (config == null)
            {
                // Without the condition config no prompt is shown and the caller gets false.
                return false;
            }

            // Demo mode or a finished StarNormal tutorial makes IsSkipTutorial true, so the method
            // returns false.
            if (!this.IsSkipTutorial())
            {
                // No subChapter means the prompt is always offered. Otherwise the range from min
                // to max is inclusive at both ends.
                if (!subChapter.HasValue || (subChapter.Value >= config.star_normal_active_subchapter_min && subChapter.Value <= config.star_normal_active_subchapter_max))
                {
                    // With min 2 and max 5, subChapter 5 shows this prompt and returns true, while
                    // 6 returns false; true only means the prompt was shown, and the tutorial
                    // starts on OK.
                    PopupMessage popup = SysMessageController.Popup(config.star_normal_start_words, PopupMessage.MessageBoxStyle.Confirm);
                    popup.OnOk = new PopupMessage.MessageCallback(this.OnStarNormalStartConfirmed);
                    return true;
                }
            }
            return false;
        }

        private void StartStarNormalTutorial()
        {
            switch (WorldBase.Current().WorldType())
            {
                case Metadata.WorldType.RoleCreateRoom:
                    // The room is entered as a wait hall for StarNormal before the tutorial
                    // begins, and the tutorial then picks a runner for that mode.
                    CurrentRoom.Enter(-1, CurrentRoom.EnterKind.WaitHall, Metadata.GameMode.StarNormal);
                    // GuessEntering means DanceTutorial is used if StarNormal has no template.
                    this.BeginTutorial(e_StartType.GuessEntering, Metadata.GameMode.StarNormal);
                    break;
                case Metadata.WorldType.WaitRoom:
                    // From a wait room the player leaves first, and the pending flag carries the
                    // start over to the next step. Other world types do nothing.
                    Instance().SetBubblePending(true);
                    RequestSender.SendRoomLeave();
                    break;
            }
        }

        public bool IsCreatingRole()
        {
            CurrentRoom room = CurrentRoom.Instance();
            if (room != null)
            {
                return room.GetEnterKind() == CurrentRoom.EnterKind.CreateRole;
            }
            return false;
        }

        /// <summary>
        /// Reads mFinishInitTutorial, not the bubble flag. Demo mode always counts as finished.
        /// </summary>
        public bool IsBubbleFinished()
        {
            // Demo clients report the tutorial as done whatever the saved flag holds.
            if (Game.Instance.ClientMode == ClientMode2.Demo)
                return true;
            return this.mFinishInitTutorial;
        }

        /// <summary>
        /// Every change is saved right away.
        /// </summary>
        public void SetBubbleFinished(bool finished)
        {
            this.mFinishInitTutorial = finished;
            // Save stores this flag, which reaches storage through MarshalData.
            CustomizeData.Instance.Save();
        }

        public bool IsSkipTutorial()
        {
            if (Game.Instance.ClientMode == ClientMode2.Demo)
                return true;
            return this.mFinishGuardTutorial;
        }

        public void SetSkipTutorial(bool skip)
        {
            this.mFinishGuardTutorial = skip;
            CustomizeData.Instance.Save();
        }

        public bool IsRoleOrWaitState()
        {
            CurrentRoom room = CurrentRoom.Instance();
            if (room != null)
            {
                // Without a room this is false; with one, only the CreateRole and WaitHall enter
                // kinds count.
                return room.GetEnterKind() == CurrentRoom.EnterKind.CreateRole || room.GetEnterKind() == CurrentRoom.EnterKind.WaitHall;
            }
            return false;
        }

        public bool IsNpcPending
        {
            get { return this.mNpcPending; }
        }

        public void SetNpcPending(bool pending)
        {
            this.mNpcPending = pending;
        }

        public bool IsBubblePending
        {
            get { return this.mBubblePending; }
        }

        public void SetBubblePending(bool pending)
        {
            this.mBubblePending = pending;
        }

        public bool IsWaitHallPending
        {
            get { return this.mWaitHallPending; }
        }

        public void SetWaitHallPending(bool pending)
        {
            this.mWaitHallPending = pending;
        }

        /// <summary>
        /// Reads mFinishBubbleTutorial, which only UnmarshalData sets here.
        /// </summary>
        public bool IsTutorialFinished
        {
            get { return this.mFinishBubbleTutorial; }
        }

        public bool IsHintPending
        {
            get { return this.mHintPending; }
        }

        public void SetHintPending(bool pending)
        {
            this.mHintPending = pending;
        }

        public TutorialBase CurrentTutorial()
        {
            return this.mTutorialController;
        }

        public static TutorialManager Instance() { return ins; }

        public bool IsTutorialActive()
        {
            // The base constructor calls SetActive(true), so a new controller counts as active
            // until SetActive(false) is called.
            return this.mTutorialController != null && this.mTutorialController.IsActive;
        }

        private void OnInterruptConfirmed(MessageContext context)
        {
            // Finishes only while in the play room; confirming anywhere else does nothing.
            if (WorldBase.Current().WorldType() == Metadata.WorldType.PlayRoom)
                this.CurrentTutorial().TryFinish();
        }

        private void OnStarNormalStartConfirmed(MessageContext context)
        {
            // Runs only after the player confirms the prompt from CheckStarNormalStart.
            this.StartStarNormalTutorial();
        }
    }
}
