/*
 * Passes events from the FriendMatchManager, PhotoCache, NoteRegistry and LookerManager singletons
 * on to a UIFriendCenterRoot view. The constructor subscribes to all of them and refreshes the
 * match state, and Unsubscribe removes the same handlers. SetView attaches or detaches the view
 * and sets Ready to match. StartRoutine asks DialogManager for the screen, whose load callback
 * shows the main frame. Every forwarder checks the view field first, so events that arrive while
 * no view is attached are dropped, not queued.
 */
using System;
using System.Collections;

using Object = UnityEngine.Object;

using ListItems;
using LANRAREL;
using UnityEngine;
using App.Layout;
using DanceGame;
using Metadata;
using Gameplay;

namespace ActivityControllers
{
    /// <summary>
    /// Controller for the friend center screen. It passes FriendMatchManager events, photo results
    /// and note and looker changes to the view when one is set.
    /// </summary>
    public class FriendCenterController : ListItems.ControllerBase
    {
        /// <summary>
        /// Stays null until SetView is given a view, and returns to null when SetView is passed
        /// null.
        /// </summary>
        private UIFriendCenterRoot view;

        public FriendCenterController(string q) : base(q)
        {
            // Each handler is added to a long-lived singleton, so the subscriptions outlive this
            // controller until Unsubscribe runs.
            FriendMatchManager.GetInstance().FriendsFound += new FriendMatchManager.FriendsFoundHandler(this.OnSearchFriendsUpdated);
            // Matched is wired to IsReady, which refreshes the match data. Despite its name, it
            // returns nothing.
            FriendMatchManager.GetInstance().Matched += new FriendMatchManager.MatchedHandler(this.IsReady);
            // The two activity endings go to different screens: ActivityEnded closes the match
            // dialog, and ActivityClosed closes the mood input. ActivityStarted drives the
            // wait-start timer notice.
            FriendMatchManager.GetInstance().ActivityEnded += new FriendMatchManager.ActivityEndedHandler(this.CloseMatchDialog);
            FriendMatchManager.GetInstance().ActivityClosed += new FriendMatchManager.ActivityClosedHandler(this.CloseMeetMoodInput);
            FriendMatchManager.GetInstance().ActivityStarted += new FriendMatchManager.ActivityStartedHandler(this.NotifyMeetWaitStartTimer);
            // Attended moves to the matching page, and Cancelled goes back to the wait-start or
            // start page.
            FriendMatchManager.GetInstance().Attended += new FriendMatchManager.AttendedHandler(this.ShowMatchingPage);
            FriendMatchManager.GetInstance().Cancelled += new FriendMatchManager.CancelledHandler(this.ShowWaitStartPage);
            FriendMatchManager.GetInstance().LeftByChoice += new FriendMatchManager.LeftByChoiceHandler(this.OnMeetMatchClosed);
            // TimeEnded goes to the meeting timer notice, not the match timer. No event here is
            // wired to NotifyMeetMatchTimer, ShowCreateMeetRoom or ShowMeetMoodInput, so they run
            // only when called directly.
            FriendMatchManager.GetInstance().TimeEnded += new FriendMatchManager.TimeEndedHandler(this.NotifyMeetingTimer);
            // PhotoCache takes handlers through Add and Remove methods instead of an event field.
            // Its four values reach the view unchanged through OnGetPhoto.
            PhotoCache.Instance.AddFacePhotoHandler(new PhotoCache.FacePhotoHandler(this.OnGetPhoto));
            // The match state is refreshed at construction, so the screen starts Idle or
            // InMeetTime based on the clock.
            FriendMatchManager.GetInstance().RefreshState();
            // Note and looker changes turn the meet room button off while the local player is
            // added and back on when removed.
            NoteRegistry.GetInstance().PlayerAdded += new RoomPlayerList.RoleIdHandler(this.OnNoteAdded);
            // Removal from either list turns the meet room button back on for the local player.
            NoteRegistry.GetInstance().PlayerRemoved += new RoomPlayerList.RoleIdHandler(this.OnNoteRemoved);
            LookerManager.GetInstance().PlayerAdded += new RoomPlayerList.RoleIdHandler(this.OnLookerAdded);
            LookerManager.GetInstance().PlayerRemoved += new RoomPlayerList.RoleIdHandler(this.OnLookerRemoved);
            LookerManager.GetInstance().Cleared += new System.Action(this.OnLookersCleared);
        }

        /// <summary>
        /// Returns null, so this controller loads no resources up front. The view is fetched in
        /// StartRoutine.
        /// </summary>
        public override IEnumerator CreateRoutine()
        {
            return null;
        }

        /// <summary>
        /// Any non-null view sets Ready to true. Passing null sets it to false and stops all
        /// forwarding, because every handler checks the view first.
        /// </summary>
        public void SetView(UIFriendCenterRoot q)
        {
            this.view = q;
            if (this.view == null)
            {
                this.Ready = false;
            }
            else
            {
                this.Ready = true;
            }
        }

        public void StartRoutine()
        {
            // The screen is looked up by its type. The Component given to OnViewLoaded is not used
            // there; that callback works on the view field instead.
            DialogManager.Instance().GetUI(typeof(UIFriendCenterRoot), new System.Action<Component>(this.OnViewLoaded));
        }

        private void OnSearchFriendsUpdated()
        {
            if (this.view != null)
            {
                this.view.OnUpdateSearchFriends();
            }
        }

        /// <summary>
        /// All four arguments go to the view as they are, and nothing is cached when no view is
        /// attached.
        /// </summary>
        private void OnGetPhoto(int q, long r, Texture2D t, bool u)
        {
            if (this.view != null)
            {
                this.view.OnGetPhoto(q, r, t, u);
            }
        }

        /// <summary>
        /// The handler for the Matched event. The view reloads its match data when a match is made.
        /// </summary>
        public void IsReady()
        {
            if (this.view != null)
            {
                this.view.OnUpdateMeetMatchData();
            }
        }

        public void CloseMatchDialog()
        {
            if (this.view != null)
            {
                this.view.CloseMeetMatchDlg();
            }
        }

        public void ShowCreateMeetRoom()
        {
            if (this.view != null)
            {
                this.view.ShowCreateMeetRoomUI();
            }
        }

        public void ShowMeetMoodInput()
        {
            if (this.view != null)
            {
                this.view.ShowMeetMoodInputUI();
            }
        }

        public void CloseMeetMoodInput()
        {
            if (this.view != null)
            {
                this.view.CloseMeetMoodInputUI();
            }
        }

        public void ShowWaitStartPage()
        {
            if (this.view != null)
            {
                this.view.ShowWaitStartOrStartPage();
            }
        }

        public void ShowMatchingPage()
        {
            if (this.view != null)
            {
                this.view.ShowMatchingPage();
            }
        }

        public void NotifyMeetMatchTimer()
        {
            if (this.view != null)
            {
                this.view.MeetMatchTimerNotify();
            }
        }

        public void NotifyMeetingTimer()
        {
            if (this.view != null)
            {
                this.view.MeetingTimerNotify();
            }
        }

        /// <summary>
        /// The handler for ActivityStarted, so the wait-start countdown is shown when the activity
        /// begins.
        /// </summary>
        public void NotifyMeetWaitStartTimer()
        {
            if (this.view != null)
            {
                this.view.MeetWaitStartTimerNotify();
            }
        }

        public void OnMeetMatchClosed()
        {
            if (this.view != null)
            {
                this.view.MeetMatchClose();
            }
        }

        private void OnNoteAdded(long q)
        {
            // Only events about the local player change the button. Events for other roles are
            // ignored.
            if (q == LocalPlayer.GetInstance().GetId() && this.view != null)
            {
                this.view.EnableMeetRoomButton(false);
            }
        }

        /// <summary>
        /// This mirrors OnNoteAdded: only the local player's own id turns the button back on. Notes
        /// and lookers share this one button and nothing counts entries. So a player in both lists
        /// gets the button back after leaving either one.
        /// </summary>
        private void OnNoteRemoved(long q)
        {
            if (q == LocalPlayer.GetInstance().GetId() && this.view != null)
            {
                this.view.EnableMeetRoomButton(true);
            }
        }

        /// <summary>
        /// This matches the note handlers but listens to LookerManager. Becoming a looker turns the
        /// meet room button off.
        /// </summary>
        private void OnLookerAdded(long q)
        {
            if (q == LocalPlayer.GetInstance().GetId() && this.view != null)
            {
                this.view.EnableMeetRoomButton(false);
            }
        }

        private void OnLookerRemoved(long q)
        {
            if (q == LocalPlayer.GetInstance().GetId() && this.view != null)
            {
                this.view.EnableMeetRoomButton(true);
            }
        }

        /// <summary>
        /// Clearing all lookers always turns the button back on, whatever the notes say.
        /// </summary>
        private void OnLookersCleared()
        {
            if (this.view != null)
            {
                this.view.EnableMeetRoomButton(true);
            }
        }

        /// <summary>
        /// Each line here mirrors a subscription in the constructor. Add and remove them in pairs,
        /// or the singleton keeps this controller alive and keeps calling it.
        /// </summary>
        public override void Unsubscribe()
        {
            // Removing works even with a new delegate instance, because delegates compare equal
            // when their target and method match. The old subscription is found and taken off.
            FriendMatchManager.GetInstance().FriendsFound -= new FriendMatchManager.FriendsFoundHandler(this.OnSearchFriendsUpdated);
            FriendMatchManager.GetInstance().Matched -= new FriendMatchManager.MatchedHandler(this.IsReady);
            FriendMatchManager.GetInstance().ActivityEnded -= new FriendMatchManager.ActivityEndedHandler(this.CloseMatchDialog);
            FriendMatchManager.GetInstance().ActivityClosed -= new FriendMatchManager.ActivityClosedHandler(this.CloseMeetMoodInput);
            FriendMatchManager.GetInstance().ActivityStarted -= new FriendMatchManager.ActivityStartedHandler(this.NotifyMeetWaitStartTimer);
            FriendMatchManager.GetInstance().Attended -= new FriendMatchManager.AttendedHandler(this.ShowMatchingPage);
            FriendMatchManager.GetInstance().Cancelled -= new FriendMatchManager.CancelledHandler(this.ShowWaitStartPage);
            FriendMatchManager.GetInstance().LeftByChoice -= new FriendMatchManager.LeftByChoiceHandler(this.OnMeetMatchClosed);
            FriendMatchManager.GetInstance().TimeEnded -= new FriendMatchManager.TimeEndedHandler(this.NotifyMeetingTimer);
            PhotoCache.Instance.RemoveFacePhotoHandler(new PhotoCache.FacePhotoHandler(this.OnGetPhoto));
            NoteRegistry.GetInstance().PlayerAdded -= new RoomPlayerList.RoleIdHandler(this.OnNoteAdded);
            NoteRegistry.GetInstance().PlayerRemoved -= new RoomPlayerList.RoleIdHandler(this.OnNoteRemoved);
            // If a line is dropped here, its handler stays on the LookerManager singleton and
            // keeps firing after the screen is gone.
            LookerManager.GetInstance().PlayerAdded -= new RoomPlayerList.RoleIdHandler(this.OnLookerAdded);
            LookerManager.GetInstance().PlayerRemoved -= new RoomPlayerList.RoleIdHandler(this.OnLookerRemoved);
            LookerManager.GetInstance().Cleared -= new System.Action(this.OnLookersCleared);
        }

        private void OnViewLoaded(Component q)
        {
            // This relies on SetView having been called before the load callback runs.
            this.view.ShowMainFrame();
        }
    }
}
