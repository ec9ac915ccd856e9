/*
 * Drives the tutorial overlay and the star-mode tutorial dialog. The tutorial root and star dialog
 * are handed in through BindTutorialRoot and BindStarDialog. Most display methods first ask
 * DialogManager for the UITutorialRoot UI and act on the bound root inside the callback, so the
 * root must be bound before those callbacks run. Welcome text is paged through _welcomes and
 * _welcome_index, and PlayStarAnimation takes seat anchors or seat labels from the play room
 * controller depending on the room's game mode.
 */
using UnityEngine;
using System.Collections;
using DanceGame;
using Activities;
using ActivityControllers;
using Gameplay;
using ListItems;
using Metadata;

namespace ListItems
{
    public class StarTutorialController : ControllerBase
    {
        UITutorialRoot _tutorialRoot = null;
        UIStarTutorialDlg starTutorialDlg = null;

        public StarTutorialController(string canshu)
            : base(canshu)
        {
            UIControllerProvider.GetPlayerGuide();
        }

        public override System.Collections.IEnumerator CreateRoutine()
        {
            return null;
        }

        public void BindTutorialRoot(UITutorialRoot tutorialRoot)
        {
            _tutorialRoot = tutorialRoot;
            // The root's AudioSource is cached here for Audio(), which returns null until this has
            // run; the close callback wired below is what OnWelcomeClose hangs on.
            this.audio = tutorialRoot.GetComponent<AudioSource>();
            _tutorialRoot.onNPCWelcomeClose = this.OnWelcomeClose;
        }

        public void BindStarDialog(UIStarTutorialDlg starTutorialDlg)
        {
            this.starTutorialDlg = starTutorialDlg;
            // The dialog is shown as soon as it is bound.
            this.starTutorialDlg.Show(true);
        }

        public void SetPlayRoomState(bool state)
        {
            PlayRoomController playerRoomCtrl = UIControllerManager.GetUIController<PlayRoomController>("UIPlayRoomController");
            // Assumes the play room controller registered as UIPlayRoomController exists.
            playerRoomCtrl.SetNoteVisible(state);
        }

        public void SetTitleVisible(bool show)
        {
            if (_tutorialRoot != null)
            {
                _tutorialRoot.ShowTitle(show);
            }
        }

        public void DoNextStep()
        {
            // Advancing means confirming the tutorial manager's current interrupt.
            TutorialManager.Instance().ConfirmInterrupt();
        }

        public void ShowUITutorial()
        {
            // ResetTutorialRoot runs once the UI is available and returns the root to its base
            // state: title shown, every other panel hidden.
            DialogManager.Instance().GetUI(typeof(UITutorialRoot), ResetTutorialRoot);
        }

        /// <summary>
        /// The tutorials call this once their scene is up.
        /// </summary>
        public new void Name()
        {
            ShowUITutorial();
        }

        public void PlayStarAnimation(PositionMarker.Direction dir, AnimationKind type)
        {
            // Parameters are copied into locals the callbacks capture; in StarTouch mode _dir is
            // remapped before its callback is created, so the callback sees the remapped seat.
            PositionMarker.Direction _dir = dir;
            AnimationKind _anim_type = type;

            PlayRoomController _ctrl = UIControllerManager.GetUIController<PlayRoomController>("UIPlayRoomController");

            Metadata.GameMode stage = RoomState.GetInstance().GetGameMode();

            // Only StarNormal and StarTouch do anything; any other game mode falls through the
            // switch.
            switch (stage)
            {
                case Metadata.GameMode.StarNormal:
                    DialogManager.Instance().GetUI(typeof(UITutorialRoot), delegate(Component obj)
                    {
                        if (_ctrl != null && _ctrl.SeatAnchors.ContainsKey(_dir) && starTutorialDlg != null)
                        {
                            starTutorialDlg.PlayAnimation(_dir, _ctrl.SeatAnchors[_dir], _anim_type);
                        }
                    });
                    break;
                case Metadata.GameMode.StarTouch:
                    // Step4 sends Option4 to Option7 and any other direction to Option9; Step5
                    // sends Option4 to Option1 and any other to Option3; every other step keeps
                    // the given direction.
                    switch (_anim_type)
                    {
                        case AnimationKind.Step4:
                            _dir = _dir == PositionMarker.Direction.Option4 ? PositionMarker.Direction.Option7 : PositionMarker.Direction.Option9;
                            break;
                        case AnimationKind.Step5:
                            _dir = _dir == PositionMarker.Direction.Option4 ? PositionMarker.Direction.Option1 : PositionMarker.Direction.Option3;
                            break;
                    }
                    DialogManager.Instance().GetUI(typeof(UITutorialRoot), delegate(Component obj)
                    {
                        // StarTouch positions come from SeatLabels instead of SeatAnchors; a
                        // missing key, controller or dialog skips the animation silently.
                        if (_ctrl != null && _ctrl.SeatLabels.ContainsKey(_dir) && starTutorialDlg != null)
                        {
                            starTutorialDlg.PlayAnimation(_dir, _ctrl.SeatLabels[_dir], _anim_type);
                        }
                    });
                    break;

            }
        }

        public void ShowWelcome(string[] welcomes)
        {
            // Paging restarts at the first entry; welcomes needs at least one string because entry
            // 0 is shown without a check.
            _welcome_index = 0;
            _welcomes = welcomes;
            DialogManager.Instance().GetUI(typeof(UITutorialRoot), delegate(Component obj)
            {
                _tutorialRoot.ShowNPCWelcome(true, welcomes[0]);
            });
        }

        public void ShowTalk(string[] texts)
        {
            DialogManager.Instance().GetUI(typeof(UITutorialRoot), delegate(Component obj)
            {
                _tutorialRoot.ShowNPCTalk(true, texts);
            });
        }

        public void ShowNextWelcome()
        {
            // Example with three welcomes: calls move the index to 1 and 2, showing each, and the
            // third reaches 3, which hides the panel; _welcomes is set only by ShowWelcome, so
            // that must have run first.
            _welcome_index++;
            if (_welcome_index >= _welcomes.Length)
            {
                _tutorialRoot.ShowNPCWelcome(false, string.Empty);
                return;
            }
            _tutorialRoot.ShowNPCWelcome(true, _welcomes[_welcome_index]);
        }

        public void SetOperationHint(bool show)
        {
            DialogManager.Instance().GetUI(typeof(UITutorialRoot), delegate(Component obj)
            {
                _tutorialRoot.ShowOperationHint(show);
            });
        }


        public void SetPoseHint(bool show)
        {
            DialogManager.Instance().GetUI(typeof(UITutorialRoot), delegate(Component obj)
            {
                _tutorialRoot.ShowPoseHint(show);
            });
        }

        public void ShowInstruction(string text)
        {
            string _text = text;
            DialogManager.Instance().GetUI(typeof(UITutorialRoot), delegate(Component obj)
            {
                _tutorialRoot.ShowInstruction(_text, true);
            });
        }

        /// <summary>
        /// Unlike ShowInstruction, clearing acts at once on the bound root without fetching the UI.
        /// </summary>
        public void ClearInstruction()
        {
            if (_tutorialRoot != null)
            {
                _tutorialRoot.ShowInstruction(string.Empty, false);
            }
        }

        /// <summary>
        /// Closing the welcome panel lets the current tutorial's dance go on, and does nothing
        /// when no tutorial is running.
        /// </summary>
        void OnWelcomeClose()
        {
            if (TutorialManager.Instance().CurrentTutorial() != null)
            {
                TutorialManager.Instance().CurrentTutorial().ResetDance();
            }
        }
        #region property
        private AudioSource audio;

        public AudioSource Audio()
        {
            return audio;
        }

        #endregion
        #region assisstants
        void ResetTutorialRoot(Component component)
        {
            if (_tutorialRoot != null)
            {
                _tutorialRoot.ShowTitle(true);
                _tutorialRoot.ShowInstruction(string.Empty, false);
                _tutorialRoot.ShowOperationHint(false);
                _tutorialRoot.ShowPoseHint(false);
                _tutorialRoot.ShowNPCTalk(false, null);
                _tutorialRoot.ShowNPCWelcome(false, null);
            }
        }
        private string[] _welcomes;
        /// <summary>
        /// -1 until ShowWelcome sets it to 0.
        /// </summary>
        private int _welcome_index = -1;

        /// <summary>
        /// Step1 to Step9 hold 0 to 8; only Step4 and Step5 change the seat chosen in StarTouch
        /// mode.
        /// </summary>
        public enum AnimationKind
        {
            Step1 = 0,
            Step2 = 1,
            Step3 = 2,
            Step4 = 3,
            Step5 = 4,
            Step6 = 5,
            Step7 = 6,
            Step8 = 7,
            Step9 = 8,
        }
        #endregion
    }
}
