/*
 * Drives the dance-scene selection dialog through DialogManager. CreateRoutine makes sure the UI
 * exists. StartRoutine and ShowScene fetch it and then show or hide the view that SetView
 * attached, firing the "OpenDanceSceneSelect" guide event each time the view is shown or hidden.
 */
using System;
using System.Collections;
using ListItems;

using UnityEngine;
using DanceGame;
using Gameplay;
using System.Collections.Generic;
using Metadata;

namespace ActivityControllers
{
    public class DanceSceneController : ListItems.ControllerBase
    {
        private UICreateDanceSceneRoot view;

        public DanceSceneController(string g) : base(g)
        {
        }

        /// <summary>
        /// Returns DialogManager's enumerator instead of running it, so the caller drives the load.
        /// </summary>
        public override IEnumerator CreateRoutine()
        {
            return DialogManager.Instance().EnsureUI(typeof(UICreateDanceSceneRoot));
        }

        public void StartRoutine()
        {
            DialogManager.Instance().GetUI(typeof(UICreateDanceSceneRoot), new System.Action<Component>(this.OnViewLoaded));
        }

        public void Name()
        {
            if (this.view != null)
            {
                this.view.UpdateUI();
            }
        }

        /// <summary>
        /// The work happens in the UI callback, so the return value is always true and says nothing
        /// about whether the view was shown.
        /// </summary>
        public bool ShowScene(bool g)
        {
            bool isShow = g;
            DialogManager.Instance().GetUI(typeof(UICreateDanceSceneRoot), new System.Action<Component>(delegate(Component obj)
            {
                // Nothing happens if no view has been attached with SetView by the time the UI is
                // delivered.
                if (this.view != null)
                {
                    this.view.Show(isShow);
                    // The guide event fires on both show and hide, since both go through this
                    // callback.
                    PlayerGuideManager.Instance().TryTriggerEvent("OpenDanceSceneSelect");
                }
            }));
            return true;
        }

        public void OnHideClicked(GameObject g)
        {
            this.ShowScene(false);
        }

        public void OnCloseClicked(GameObject g)
        {
            this.ShowScene(false);
        }

        public void SelectDance(int g)
        {
            // The item is removed only when a WaitRoomWorld instance exists.
            if (WaitRoomWorld.Instance() != null)
            {
                WaitRoomWorld.RemoveItem(g);
            }
        }

        public void SetView(UICreateDanceSceneRoot g)
        {
            this.view = g;
        }

        public bool IsReady()
        {
            return this.view != null && this.view.IsShow();
        }

        /// <summary>
        /// Unlike ShowScene, this uses the view without a null check, so SetView must have run
        /// before the UI is delivered.
        /// </summary>
        private void OnViewLoaded(Component g)
        {
            this.view.Show(true);
            PlayerGuideManager.Instance().TryTriggerEvent("OpenDanceSceneSelect");
        }
    }
}
