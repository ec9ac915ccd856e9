/*
 * Relays chat events to the play room dialog (UIPlayRoomRoot) and wraps its show and update calls.
 * The constructor adds three ChatMessenger listeners, and Unsubscribe removes them.
 * SetPlayRoomView attaches the dialog and sets Ready. Many visibility setters are skipped while a
 * tutorial is active. Members without a null check need the view attached first. The controller
 * also keeps per-direction seat transforms and exposes them as SeatAnchors and SeatLabels.
 */
using DanceGame;
using Activities;
using ActivityControllers;
using Gameplay;
using App.Layout;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ListItems
{
    public class PlayRoomController : ControllerBase
    {
        private UIPlayRoomRoot dlg;

        /// <summary>
        /// Stores one transform per direction; it is exposed as SeatAnchors and filled by
        /// AddSeatAnchor.
        /// </summary>
        private Dictionary<PositionMarker.Direction, Transform> handCards = new Dictionary<PositionMarker.Direction, Transform>();

        /// <summary>
        /// Stores one transform per direction; it is exposed as SeatLabels and filled by
        /// AddSeatLabel.
        /// </summary>
        private Dictionary<PositionMarker.Direction, Transform> receptionCards = new Dictionary<PositionMarker.Direction, Transform>();

        public PlayRoomController(string uctlName) : base(uctlName)
        {
            ChatMessenger.AddListener(new Action<ChatMessage2>(this.OnAppendMessage));
            ChatMessenger.AddListener(new Action(this.OnRefreshMessage));
            ChatMessenger.AddVoiceListener(new Action(this.OnVoiceEnd));
        }

        /// <summary>
        /// The three chat handlers drop events while no dialog is attached, so messages that arrive
        /// before SetPlayRoomView are not replayed.
        /// </summary>
        private void OnVoiceEnd()
        {
            if (this.dlg != null)
            {
                this.dlg.UploadVoiceStatus(false);
            }
        }

        private void OnRefreshMessage()
        {
            if (this.dlg != null)
            {
                this.dlg.RefreshMessage();
            }
        }

        private void OnAppendMessage(ChatMessage2 info)
        {
            if (this.dlg != null)
            {
                this.dlg.AppendMessage(info);
            }
        }

        public override void Unsubscribe()
        {
            ChatMessenger.RemoveListener(new Action<ChatMessage2>(this.OnAppendMessage));
            ChatMessenger.RemoveListener(new Action(this.OnRefreshMessage));
            ChatMessenger.RemoveVoiceListener(new Action(this.OnVoiceEnd));
        }

        public override IEnumerator CreateRoutine()
        {
            // Both loads target the same "UIdanceRoom" scene and run strictly in order, because
            // each yield waits for its coroutine to finish.
            yield return Game.StartCoroutine(UiLoader.LoadLevelWithFlag("UIdanceRoom", false));
            yield return Game.StartCoroutine(UiLoader.LoadLevel("UIdanceRoom"));
        }

        /// <summary>
        /// Forces any recording in progress on the dialog to end; it does nothing without a dialog.
        /// </summary>
        public void IsReady()
        {
            if (this.dlg != null)
            {
                this.dlg.ForceEndRecord();
            }
        }

        public void SetAllVisible(bool visible)
        {
            if (this.dlg != null)
            {
                this.dlg.ShowAll(visible);
            }
        }

        public void SetNoteVisible(bool visible)
        {
            if (this.dlg != null)
            {
                // Touch mode is checked first and uses the four-pieces note. Standard mode uses
                // the dialog note, and any other mode changes nothing.
                if (GameModeRules.GetInstance().IsTouch())
                {
                    this.dlg.ShowFourPiecesModeNote(visible);
                }
                else if (GameModeRules.GetInstance().IsStandard())
                {
                    this.dlg.ShowDlgNote(visible);
                }
            }
        }

        public void SetMusicInfo(bool visible)
        {
            // While a tutorial is active the call is skipped, so the element keeps its current
            // state. The same gate applies to the other tutorial-checked setters below.
            if (!TutorialManager.Instance().HasTutorial())
            {
                this.dlg.ShowMusicInfo(visible);
            }
        }

        public void SetChapterInfo(bool visible)
        {
            // Gated on an active game rather than on the tutorial check.
            if (RoomState.GetInstance().IsActiveGame())
            {
                this.dlg.ShowChapterInfo(visible);
            }
        }

        public void SetStarLogo(bool visible)
        {
            if (!TutorialManager.Instance().HasTutorial())
            {
                this.dlg.ShowStarLogo(visible);
            }
        }

        public void SetRoundCountDown(bool visible)
        {
            if (!TutorialManager.Instance().HasTutorial())
            {
                this.dlg.ShowRoundCountDown(visible);
            }
        }

        public void SetVoteWinner(bool visible)
        {
            if (!TutorialManager.Instance().HasTutorial())
            {
                this.dlg.ShowVoteWinner(visible);
            }
        }

        public void SetScoreWinner(bool visible)
        {
            if (!TutorialManager.Instance().HasTutorial())
            {
                this.dlg.ShowScoreWinner(visible);
            }
        }

        public void SetVoteCountDown(bool visible)
        {
            if (!TutorialManager.Instance().HasTutorial())
            {
                this.dlg.ShowVoteCountDown(visible);
            }
        }

        public void SetPlayRoomRank(bool visible)
        {
            if (!TutorialManager.Instance().HasTutorial())
            {
                this.dlg.ShowPlayRoomRank(visible);
            }
        }

        public void SetChat(bool visible)
        {
            if (!TutorialManager.Instance().HasTutorial())
            {
                this.dlg.ShowChat(visible);
            }
        }

        public void SetPlayRoomLR(bool visible)
        {
            if (!TutorialManager.Instance().HasTutorial())
            {
                this.dlg.ShowPlayRoomLR(visible);
            }
        }

        public void SetCombo(bool visible)
        {
            if (!TutorialManager.Instance().HasTutorial())
            {
                this.dlg.ShowCombo(visible);
            }
        }

        /// <summary>
        /// Explosion, explosion result, low HP and judge visibility are applied without the
        /// tutorial gate.
        /// </summary>
        public void SetExplosion(bool visible)
        {
            this.dlg.ShowExplosion(visible);
        }

        public void SetExplosionResult(bool visible)
        {
            this.dlg.ShowExplosionResult(visible);
        }

        public void SetLowHp(bool visible)
        {
            this.dlg.ShowLowHp(visible);
        }

        public void SetPlayRoomJudge(bool visible)
        {
            this.dlg.ShowPlayRoomJudge(visible);
        }

        /// <summary>
        /// This query, and the update wrappers below it, call the dialog directly and require
        /// SetPlayRoomView to have attached one.
        /// </summary>
        public bool IsComboShown()
        {
            return this.dlg.IsComboShow();
        }

        public bool IsPlayRoomRankShown()
        {
            return this.dlg.IsPlayRoomRankShow();
        }

        public void UpdateCombo(int num)
        {
            this.dlg.UpdateComboNum(num);
        }

        public void UpdatePlayRoomRank()
        {
            this.dlg.UpdatePlayRoomRank();
        }

        public void InitMaxRound()
        {
            this.dlg.InitMaxRound();
        }

        public void UpdateCurRound()
        {
            this.dlg.UpdateCurRound();
        }

        public void UpdateSelfScore()
        {
            this.dlg.UpdateSelfScore();
        }

        public void UseSelfDismissBuff()
        {
            this.dlg.UseSelfDismissBuff();
        }

        public void UpdateExplosion()
        {
            this.dlg.UpdateExplosion();
        }

        public void ShowJudgeResult(JudgeType ty)
        {
            this.dlg.ShowJudgeResult(ty);
        }

        /// <summary>
        /// Ready mirrors whether a view is attached, so passing null marks the controller not
        /// ready.
        /// </summary>
        public void SetPlayRoomView(UIPlayRoomRoot dlg)
        {
            this.dlg = dlg;
            if (this.dlg == null)
            {
                this.Ready = false;
            }
            else
            {
                this.Ready = true;
            }
        }

        public void AddSeatAnchor(PositionMarker.Direction lr, Transform handPanel)
        {
            // Removing the key first lets Add succeed when that direction is already stored, so
            // the newest transform replaces the old one.
            this.handCards.Remove(lr);
            this.handCards.Add(lr, handPanel);
        }

        public void AddSeatLabel(PositionMarker.Direction lr, Transform cardReceptionPanel)
        {
            this.receptionCards.Remove(lr);
            this.receptionCards.Add(lr, cardReceptionPanel);
        }

        public void SetInputText(string text)
        {
            if (this.dlg != null)
            {
                this.dlg.SetInputText(text);
            }
        }

        /// <summary>
        /// Returns false when no dialog is attached instead of failing.
        /// </summary>
        public bool IsChatDialogShown()
        {
            if (this.dlg != null)
            {
                return this.dlg.IsChatDlgShow();
            }
            return false;
        }

        /// <summary>
        /// Returns the live dictionary, so callers see later AddSeatAnchor changes and can modify
        /// it directly.
        /// </summary>
        public Dictionary<PositionMarker.Direction, Transform> SeatAnchors
        {
            get
            {
                return this.handCards;
            }
        }

        public Dictionary<PositionMarker.Direction, Transform> SeatLabels
        {
            get
            {
                return this.receptionCards;
            }
        }
    }
}
