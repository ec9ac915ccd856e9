/*
 * Manages the couple-info dialog. RequestMarry records which role to show and whether to open its
 * info or go straight to marrying, then asks CoupleManager for that role's couple data. When
 * CoupleManager reports the data, OnCoupleInfoUpdated opens UICoupleRoot through DialogManager.
 * Results of adding or removing a lover become system chat messages once the other player's name
 * is looked up. The constructor subscribes to three CoupleManager events, and Unsubscribe must be
 * called to remove them.
 */
using System.Collections;
using System.Collections.Generic;

namespace ActivityControllers
{
    using ListItems;
    using LANRAREL;
    using UnityEngine;
    using DanceGame;
    using Gameplay;
    using App.Layout;
    using Metadata;
    using System;

    internal class CoupleInfoController : ListItems.ControllerBase
    {
        private UICoupleInfoRingShop ringShopView;
        /// <summary>
        /// Created empty and handed out by StartRoutine; nothing in this class adds to it.
        /// </summary>
        private List<CoupleCandidate> candidates;
        private Metadata.PersonalInfoString personalInfoStrings;
        private UICoupleRoot coupleView;
        /// <summary>
        /// Chooses what happens once the requested couple data arrives: true shows the couple info,
        /// false runs the marry-button action.
        /// </summary>
        private bool showInfo;
        /// <summary>
        /// Role id waiting for couple data; 0 means no request is pending.
        /// </summary>
        private long pendingRoleId;


        public CoupleInfoController(string k) : base(k)
        {
            this.personalInfoStrings = Config.Item<Metadata.PersonalInfoString>();
            this.candidates = new List<CoupleCandidate>();
            CoupleManager.GetInstance().CoupleInfoUpdated += this.OnCoupleInfoUpdated;
            CoupleManager.GetInstance().LoverAdded += new System.Action<long, bool>(this.OnLoveResult);
            CoupleManager.GetInstance().LoverRemoved += new System.Action<long, bool>(this.OnBreakLoveResult);
        }

        public void SetRingShopView(UICoupleInfoRingShop k)
        {
            this.ringShopView = k;
        }

        public List<CoupleCandidate> StartRoutine()
        {
            return this.candidates;
        }

        /// <summary>
        /// Removing a freshly built Action works because delegates compare equal when their target
        /// and method match, so the handlers added in the constructor are found.
        /// </summary>
        public override void Unsubscribe()
        {
            CoupleManager.GetInstance().CoupleInfoUpdated -= this.OnCoupleInfoUpdated;
            CoupleManager.GetInstance().LoverAdded -= new System.Action<long, bool>(this.OnLoveResult);
            CoupleManager.GetInstance().LoverRemoved -= new System.Action<long, bool>(this.OnBreakLoveResult);
        }

        /// <summary>
        /// Opens the dialog only for the data that RequestMarry asked for; any other update is
        /// ignored while pendingRoleId stays set.
        /// </summary>
        private void OnCoupleInfoUpdated()
        {
            CoupleManager.CoupleInfo ff = CoupleManager.GetInstance().CurrentCouple;
            // Waits until the owner matches the pending role and the partner has a non-zero id, a
            // non-empty name and loverInfo, so a half-filled reply does not open the dialog.
            if (this.pendingRoleId != 0 && ff != null && ff.Owner.RoleId == this.pendingRoleId && ff.Partner != null && ff.Partner.RoleId != 0 && !string.IsNullOrEmpty(ff.Partner.Name) && ff.loverInfo != null)
            {
                if (this.showInfo)
                {
                    DialogManager.Instance().GetUI(typeof(UICoupleRoot), new System.Action<Component>(this.OnShowCouple));
                }
                else
                {
                    DialogManager.Instance().GetUI(typeof(UICoupleRoot), new System.Action<Component>(this.OnShowMarry));
                }
                // Cleared after the dialog is requested, so later updates for the same couple do
                // not open it again.
                this.pendingRoleId = 0;
            }
        }

        private void OnLoveResult(long k, bool l)
        {
            // The arguments are copied into locals that the callback captures, because the name
            // arrives later.
            var g = k;
            bool succeed = l;
            PlayerQueries.GetNameById(g, (long roleID, string lovername, Gender gender) =>
            {
                // The text shown depends on the flag: for example, succeed true uses the accept
                // text with the lover's name filled into its placeholder.
                ChatMessenger.AddSystemMessage(string.Format(succeed ? personalInfoStrings.textAccept_BeLove : personalInfoStrings.textRefuse_BeLove, lovername));
            });
        }

        private void OnBreakLoveResult(long k, bool l)
        {
            var g = k;
            bool succeed = l;
            PlayerQueries.GetNameById(g, (long roleID, string lovername, Gender gender) =>
            {
                ChatMessenger.AddSystemMessage(string.Format(succeed ? personalInfoStrings.textAccept_BreakLove : personalInfoStrings.textRefuse_BreakLove, lovername));
            });
            // The view is hidden at once on success, without waiting for the name lookup that
            // posts the chat message.
            if (succeed)
            {
                this.HideCoupleView();
            }

        }

        public override IEnumerator CreateRoutine()
        {
            // Each load is awaited in turn, so the flagged load of "UIcouple" finishes before the
            // plain load starts.
            yield return Game.StartCoroutine(UiLoader.LoadLevelWithFlag("UIcouple", false));
            yield return Game.StartCoroutine(UiLoader.LoadLevel("UIcouple"));
            yield break;
        }

        public void SetCoupleView(UICoupleRoot k)
        {
            this.coupleView = k;
            // Ready follows whether a view is attached, so passing null marks the controller as
            // not ready.
            if (this.coupleView == null)
            {
                this.Ready = false;
            }
            else
            {
                this.Ready = true;
            }
        }

        /// <summary>
        /// True only when a view is attached and its own-info panel is visible, not merely when a
        /// view exists.
        /// </summary>
        public bool IsReady()
        {
            return this.coupleView != null && this.coupleView.SelfInfoVisible;
        }

        public bool IsOtherInfoVisible()
        {
            return this.coupleView != null && this.coupleView.OtherInfoVisible;
        }

        public void HideCoupleView()
        {
            // Hides when either info panel is visible, so a hidden or missing view is left alone.
            if (this.IsReady() || this.IsOtherInfoVisible())
            {
                this.coupleView.Hide();
            }
        }

        public void RequestMarry(long k, bool l = true)
        {
            this.showInfo = l;
            this.pendingRoleId = k;
            // The current couple is cleared before the request, so CurrentCouple holds only data
            // that arrived after this request.
            CoupleManager.GetInstance().ClearCurrentCouple();
            CoupleManager.GetInstance().RequestCoupleInfo(k);
        }

        private void OnShowCouple(Component k)
        {
            if (this.coupleView != null)
            {
                this.coupleView.Show(CoupleManager.GetInstance().CurrentCouple);
            }
        }

        private void OnShowMarry(Component k)
        {
            if (this.coupleView != null)
            {
                this.coupleView.ClickMarryButton(CoupleManager.GetInstance().CurrentCouple);
            }
        }

        /// <summary>
        /// List entry describing one possible partner; the fields are filled in by whoever builds
        /// the list.
        /// </summary>
        public class CoupleCandidate : ListItemData
        {
            public string Name;

            public TextureLoader avatar;

            public int age;

            public int level;

            public string location;
        }
    }
}
