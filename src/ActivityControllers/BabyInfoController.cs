/*
 * Drives the baby info dialog for a couple's babies. BabyManager events are subscribed in the
 * constructor and removed in Unsubscribe, and each handler forwards the change to the bound
 * UIBabyInfoRoot, skipping the call when no view is bound. The controller also holds the feed
 * state the view reads: the baby record chosen for feeding, the feed items for CurrentStage, and a
 * hint string built in two steps. It handles paid clearing of the feed cooldown through a confirm
 * popup and a server request, and it tracks a birth effect that waits until PlayBirthEffect runs.
 */
using System.Collections;
using System.Collections.Generic;
using DanceGame;
using Gameplay;
using LANRAREL.Common;
using LANRAREL.Rpcdata;
using ListItems;
using Metadata;
using UnityEngine;

namespace ActivityControllers
{
    public class BabyInfoController : ControllerBase
    {
        /// <summary>
        /// Id of the newborn whose effect is waiting to play. SetPendingBirthEffect overwrites it,
        /// so only the latest birth is kept.
        /// </summary>
        public long PendingBirthEffect;
        /// <summary>
        /// GetFeedHintText returns text only when asked about this id, and returns an empty string
        /// for any other baby.
        /// </summary>
        public long FeedHintTargetId;
        /// <summary>
        /// Expected to be a GBabyStage2Info, GBabyStage3Info or GBabyStage4Info that matches
        /// CurrentStage. A record of another type fails the cast, and the stage branches then do
        /// nothing.
        /// </summary>
        public MarshalData CurrentBabyData;
        /// <summary>
        /// Filled as a side effect of GetFeedItemsForStage and read by BuildFeedHint, so feed items
        /// must be loaded for the stage before a hint is built.
        /// </summary>
        public BabyConfig.BabyUseItem[] CurrentFeedItems;
        private string feedHintText;
        public bool BirthEffectPending;
        private BabySkillController babySkillController;
        private UIBabyInfoRoot babyInfoRoot;
        /// <summary>
        /// -1 means nothing is selected. SetSelectedIndex only ever changes it to a newly selected
        /// index.
        /// </summary>
        public int SelectedIndex = -1;
        public BabyManager.BabyStage CurrentStage = BabyManager.BabyStage.Cradle; //当前类型的宝宝详情
        public List<PictureItemView> FeedItems = new List<PictureItemView>();
        /// <summary>
        /// RefreshBabyList resets this to -1 on every refresh.
        /// </summary>
        public int PendingSelectIndex = -1;

        /// <summary>
        /// Each handler added here is removed one for one in Unsubscribe. Keep the two lists in
        /// step, or the singleton manager will keep calling into a disposed controller.
        /// </summary>
        public BabyInfoController(string mgrname) : base(mgrname)
        {
            BabyManager.Instance().OnShowBabyInfo += StartRoutine;
            BabyManager.Instance().OnBabyListChanged += RefreshBabyList;
            BabyManager.Instance().OnCurrentBabyChanged += RefreshCurrentContent;
            BabyManager.Instance().OnDemoBabyChanged += RefreshDemoBaby;
            BabyManager.Instance().OnOpenFeed += SetBabyDataAndOpenFeed;
            BabyManager.Instance().OnFeedCooldownCleared += ResetFeedCooldown;
            BabyManager.Instance().OnBabyBorn += SetPendingBirthEffect;
            babySkillController = UIControllerProvider.GetBabySkill();
        }

        /// <summary>
        /// The VIP and normal limits are both 2 here, so the VIP branch in EvaluateFeedQuota gives
        /// the same limit.
        /// </summary>
        public static readonly int MaxFeedsNormal = 2;
        public static readonly int MaxFeedsVip = 2;

        public override void Unsubscribe()
        {
            BabyManager.Instance().OnShowBabyInfo -= StartRoutine;
            BabyManager.Instance().OnBabyListChanged -= RefreshBabyList;
            BabyManager.Instance().OnCurrentBabyChanged -= RefreshCurrentContent;
            BabyManager.Instance().OnDemoBabyChanged -= RefreshDemoBaby;
            BabyManager.Instance().OnOpenFeed -= SetBabyDataAndOpenFeed;
            BabyManager.Instance().OnFeedCooldownCleared -= ResetFeedCooldown;
            BabyManager.Instance().OnBabyBorn -= SetPendingBirthEffect;
            babySkillController = null;
        }

        public void BindInfoRoot(UIBabyInfoRoot view)
        {
            babyInfoRoot = view;
        }

        /// <summary>
        /// Makes sure the dialog's UI asset is prepared before the controller is used.
        /// </summary>
        public override IEnumerator CreateRoutine()
        {
            return DialogManager.Instance().EnsureUI(typeof(UIBabyInfoRoot));
        }

        /// <summary>
        /// Refreshes the list first, so the selection index is pushed before the dialog is shown in
        /// OnRootLoaded.
        /// </summary>
        public void StartRoutine()
        {
            RefreshBabyList();
            DialogManager.Instance().GetUI(typeof(UIBabyInfoRoot), OnRootLoaded);
        }

        /// <summary>
        /// Returns whether the bound view reports the info dialog as open, and false when no view
        /// is bound.
        /// </summary>
        public bool Name()
        {
            if (babyInfoRoot != null)
            {
                return babyInfoRoot.IsBabyInfoOpen();
            }
            return false;
        }

        public void IsReady()
        {
            DemoBabyManager.HideDemoPlayers();
        }

        // 通知界面刷新宝宝列表
        public void RefreshBabyList()
        {
            // Chooses the local player's own collection when the viewed role is the local player,
            // and the other-role collection otherwise.
            BabyManager manager = BabyManager.Instance();
            BabyManager.BabyCollection collection = null;
            if (manager.ViewedRoleId == LocalPlayer.GetInstance().GetId())
            {
                collection = manager.OwnBabies;
            }
            else
            {
                collection = manager.OtherBabies;
            }
            PendingSelectIndex = -1;
            int selIndex = 0;
            // When viewing one's own babies with no requested focus, focus defaults to the entity
            // returned by RigLink. Its id is then matched against the baby ids below.
            if (manager.ViewedRoleId == LocalPlayer.GetInstance().GetId() && manager.FocusBabyId == 0L &&
                LocalPlayer.GetInstance() != null && LocalPlayer.GetInstance().RigLink() != null)
            {
                manager.FocusBabyId = ((EntityBase)LocalPlayer.GetInstance().RigLink()).GetId();
            }
            // Searches for the focused baby and falls back to index 0 when none matches. For
            // example, a focus id held by the third entry gives index 2.
            for (int i = 0; i < collection.Details.Count; i++)
            {
                if (manager.FocusBabyId == collection.Details[i].Info.id)
                {
                    selIndex = i;
                    break;
                }
            }
            // The focus request is used once: it is cleared so the next refresh does not select
            // the same baby again.
            manager.FocusBabyId = 0L;
            if (babyInfoRoot != null)
            {
                babyInfoRoot.OnBabyListRefresh(selIndex);
            }
        }

        public bool CanFeedNow()
        {
            bool canFeed = false;
            int babyNum = 0;
            // Only the verdict is needed here, so the baby count is dropped.
            EvaluateFeedQuota(out canFeed, out babyNum);
            return canFeed;
        }

        public void EvaluateFeedQuota(out bool canFeed, out int babyNum)
        {
            babyNum = 0;
            int maxTimes = 0;
            if (CoupleManager.Instance().IsVip())
            {
                maxTimes = MaxFeedsVip;
            }
            else
            {
                maxTimes = MaxFeedsNormal;
            }
            BabyManager manager = BabyManager.Instance();
            // Counts only the babies in the own collection whose owner is the local player. Babies
            // listed there with another owner, or with no Info, are not counted.
            foreach (BabyManager.BabyDetail detail in manager.OwnBabies.Details)
            {
                if (detail.Info != null && detail.Info.owner == LocalPlayer.GetInstance().GetId())
                {
                    babyNum = babyNum + 1;
                }
            }
            // For example, 1 owned baby against a limit of 2 gives true, and 2 owned babies give
            // false.
            canFeed = babyNum < maxTimes;
        }

        /// <summary>
        /// 刷新单个宝宝的属性
        /// </summary>
        public void RefreshCurrentContent()
        {
            if (babyInfoRoot != null)
            {
                babyInfoRoot.OnRefreshCurrentBabyInfoContent();
            }
        }

        public void RefreshDemoBaby()
        {
            if (babyInfoRoot != null)
            {
                babyInfoRoot.OnRefreshDemoBabyForUITexture();
            }
        }

        /// <summary>
        /// The data is stored before the items are loaded and the dialog opens, so the feed view
        /// reads the baby it was asked about.
        /// </summary>
        public void SetBabyDataAndOpenFeed(MarshalData data)
        {
            CurrentBabyData = data;
            LoadFeedItems();
            if (babyInfoRoot != null)
            {
                babyInfoRoot.OpenBabyFeedDlg();
            }
        }

        public void ShowChooseWingDialog(bool show)
        {
            if (babyInfoRoot != null)
            {
                babyInfoRoot.ShowChooseWingDlg(show);
            }
        }

        public void OpenChooseJobDialog()
        {
            if (babyInfoRoot != null)
            {
                babyInfoRoot.OpenBabyChooseJobDlg();
            }
        }

        /// <summary>
        /// Rebuilds FeedItems from scratch each time. The view fields carry the item id, price
        /// text, use result and use description in that order.
        /// </summary>
        public void LoadFeedItems()
        {
            BabyConfig.BabyUseItem[] useItems = GetFeedItemsForStage();
            FeedItems.Clear();
            for (int i = 0; i < useItems.Length; i++)
            {
                PictureItemView view = new PictureItemView();
                view.pictureId = useItems[i].itemID;
                view.caption = useItems[i].itemPriceDesc;
                view.index = useItems[i].itemUsedResult;
                view.tag = useItems[i].itemUsedDesc;
                FeedItems.Add(view);
            }
        }

        /// <summary>
        /// Builds the first half of the feed hint. The text stays empty if the index is at or past
        /// the end of CurrentFeedItems, if the item template is missing, or if the config is not
        /// loaded.
        /// </summary>
        public void BuildFeedHint(int itemIndex)
        {
            feedHintText = string.Empty;
            if (CurrentFeedItems != null && itemIndex < CurrentFeedItems.Length)
            {
                BabyConfig.BabyUseItem useItem = CurrentFeedItems[itemIndex];
                IvtrItemTemplate itemTemplate = Template.GetValue(useItem.itemID) as IvtrItemTemplate;
                if (itemTemplate != null && BabyManager.BabyConfig2 != null)
                {
                    string babyName = string.Empty;
                    // Takes the baby's name for the current stage. An empty name falls back to a
                    // configured default: gender 0 uses entry 1 and any other gender uses entry 0.
                    switch (CurrentStage)
                    {
                        case BabyManager.BabyStage.Cradle:
                            GBabyStage2Info stage2Data = CurrentBabyData as GBabyStage2Info;
                            if (stage2Data != null)
                            {
                                babyName = stage2Data.name.getString();
                                if (ExtendedString.IsNullOrEmpty(babyName))
                                {
                                    if (stage2Data.gender == 0)
                                    {
                                        babyName = BabyManager.BabyConfig2.baby_default_name[1];
                                    }
                                    else
                                    {
                                        babyName = BabyManager.BabyConfig2.baby_default_name[0];
                                    }
                                }
                            }
                            break;
                        case BabyManager.BabyStage.Infant:
                            GBabyStage3Info stage3Data = CurrentBabyData as GBabyStage3Info;
                            if (stage3Data != null)
                            {
                                babyName = stage3Data.name.getString();
                                if (ExtendedString.IsNullOrEmpty(babyName))
                                {
                                    if (stage3Data.gender == 0)
                                    {
                                        babyName = BabyManager.BabyConfig2.baby_default_name[1];
                                    }
                                    else
                                    {
                                        babyName = BabyManager.BabyConfig2.baby_default_name[0];
                                    }
                                }
                            }
                            break;
                        case BabyManager.BabyStage.Child:
                            GBabyStage4Info stage4Data = CurrentBabyData as GBabyStage4Info;
                            if (stage4Data != null)
                            {
                                babyName = stage4Data.name.getString();
                                if (ExtendedString.IsNullOrEmpty(babyName))
                                {
                                    if (stage4Data.gender == 0)
                                    {
                                        babyName = BabyManager.BabyConfig2.baby_default_name[1];
                                    }
                                    else
                                    {
                                        babyName = BabyManager.BabyConfig2.baby_default_name[0];
                                    }
                                }
                            }
                            break;
                    }
                    // If CurrentBabyData does not match the stage, babyName stays empty and the
                    // hint is still formatted.
                    feedHintText = string.Format(BabyManager.BabyConfig2.feed_hint1, babyName, itemTemplate.name);
                }
            }
        }

        public string GetFeedHintText(long babyId, int value)
        {
            if (babyId == FeedHintTargetId)
            {
                // Appends to the stored text rather than replacing it, so every matching call adds
                // another feed_hint2 part to the result.
                feedHintText = feedHintText + string.Format(BabyManager.BabyConfig2.feed_hint2, value);
                return feedHintText;
            }
            return string.Empty;
        }

        /// <summary>
        /// A call with selected false, or with the index already selected, leaves SelectedIndex
        /// unchanged.
        /// </summary>
        public void SetSelectedIndex(int index, bool selected)
        {
            if (selected && SelectedIndex != index)
            {
                SelectedIndex = index;
            }
        }

        /// <summary>
        /// Clears only the local copy of the cooldown on CurrentBabyData. The server state is not
        /// touched here.
        /// </summary>
        public void ResetFeedCooldown()
        {
            if (CurrentBabyData == null)
            {
                return;
            }
            switch (CurrentStage)
            {
                case BabyManager.BabyStage.Cradle:
                    GBabyStage2Info stage2Data = CurrentBabyData as GBabyStage2Info;
                    if (stage2Data != null)
                    {
                        stage2Data.feed_colddown_time = 0;
                    }
                    break;
                case BabyManager.BabyStage.Infant:
                    GBabyStage3Info stage3Data = CurrentBabyData as GBabyStage3Info;
                    if (stage3Data != null)
                    {
                        stage3Data.feed_colddown_time = 0;
                    }
                    break;
                case BabyManager.BabyStage.Child:
                    GBabyStage4Info stage4Data = CurrentBabyData as GBabyStage4Info;
                    if (stage4Data != null)
                    {
                        stage4Data.feed_colddown_time = 0;
                    }
                    break;
            }
        }

        /// <summary>
        /// Setting the flag again when it is already set has no further effect. The baby id is
        /// always replaced.
        /// </summary>
        public void SetPendingBirthEffect(long babyId)
        {
            if (!BirthEffectPending)
            {
                BirthEffectPending = true;
            }
            PendingBirthEffect = babyId;
        }

        /// <summary>
        /// The flag is cleared only when a view is bound to play the effect, so with no view the
        /// effect stays pending.
        /// </summary>
        public void PlayBirthEffect()
        {
            if (babyInfoRoot != null)
            {
                babyInfoRoot.OnPlayBirthEffect(PendingBirthEffect);
                BirthEffectPending = false;
            }
        }

        public void ClearFeedCooldown()
        {
            // Nothing happens when the cooldown-clear item is not in the shop.
            ShopItem shopItem = Shop.FindItemInShop(BabyManager.BabyConfig2.clearFeedCDItemId);
            if (shopItem != null)
            {
                MoneyCost cost = shopItem.ComputeMoney(1);
                BabyManager.BabyDetail detail = GetSelectedBabyDetail();
                if (detail != null && detail.Data != null)
                {
                    int remainSeconds = 0;
                    // Only the Cradle and Infant stages compute a remaining time. For a
                    // Child-stage baby remainSeconds stays 0 and no popup is shown.
                    switch (detail.Stage)
                    {
                        case BabyManager.BabyStage.Cradle:
                            GBabyStage2Info stage2Data = detail.Data as GBabyStage2Info;
                            if (stage2Data != null)
                            {
                                remainSeconds = stage2Data.feed_colddown_time - Game.Instance.CurrentTimeServer;
                            }
                            break;
                        case BabyManager.BabyStage.Infant:
                            GBabyStage3Info stage3Data = detail.Data as GBabyStage3Info;
                            if (stage3Data != null)
                            {
                                remainSeconds = stage3Data.feed_colddown_time - Game.Instance.CurrentTimeServer;
                            }
                            break;
                    }
                    if (remainSeconds > 0)
                    {
                        // Rounds up to whole minutes. For example, 125 seconds gives 2 minutes and
                        // 5 seconds, which becomes 3 minutes to pay for.
                        int minutes = remainSeconds / 60;
                        int seconds = remainSeconds % 60;
                        if (seconds > 0)
                        {
                            minutes++;
                        }
                        // The balance is checked against 60 times the unit price, in the currency
                        // the shop asks for (R or RBinding), not against the rounded-up minutes.
                        if (cost.PayMoneyType == MoneyType.R && cost.Price * 60 > LocalPlayer.GetInstance().RMoney() ||
                            cost.PayMoneyType == MoneyType.RBinding && cost.Price * 60 > LocalPlayer.GetInstance().BindingMoney())
                        {
                            string lackText = string.Format(BabyManager.BabyConfig2.clear_feedcd_hint2,
                                new object[] { cost.Price * 60, cost.GetText(), cost.Price * minutes, cost.GetText(), cost.GetText() });
                            SysMessageController.Popup(lackText, PopupMessage.MessageBoxStyle.Default, true);
                        }
                        else
                        {
                            string confirmText = string.Format(BabyManager.BabyConfig2.clear_feedcd_hint, cost.Price * minutes, cost.GetText());
                            // The server request is sent only after the player confirms, through
                            // OnClearFeedCooldownConfirmed.
                            PopupMessage popup = SysMessageController.Popup(confirmText, PopupMessage.MessageBoxStyle.Confirm, true);
                            popup.OnOk += OnClearFeedCooldownConfirmed;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the selected baby again at confirm time, so a selection changed while the popup
        /// was open decides which baby is cleared.
        /// </summary>
        private void OnClearFeedCooldownConfirmed(MessageContext context)
        {
            BabyManager.BabyDetail detail = GetSelectedBabyDetail();
            if (detail != null)
            {
                switch (detail.Stage)
                {
                    case BabyManager.BabyStage.Cradle:
                        BabyRequests.ClearCradleFeedCooldown(detail.Info.id);
                        break;
                    case BabyManager.BabyStage.Infant:
                        BabyRequests.ClearInfantFeedCooldown(detail.Info.id);
                        break;
                }
            }
        }

        /// <summary>
        /// Sets CurrentFeedItems to null first, so a stage not listed here returns null.
        /// </summary>
        public BabyConfig.BabyUseItem[] GetFeedItemsForStage()
        {
            CurrentFeedItems = null;
            switch (CurrentStage)
            {
                case BabyManager.BabyStage.Cradle:
                    CurrentFeedItems = BabyManager.BabyConfig2.cradlePeriodFeedItems;
                    break;
                case BabyManager.BabyStage.Infant:
                    CurrentFeedItems = BabyManager.BabyConfig2.infantPeriodFeedItems;
                    break;
                case BabyManager.BabyStage.Child:
                    CurrentFeedItems = BabyManager.BabyConfig2.childPeriodFeedItems;
                    break;
            }
            return CurrentFeedItems;
        }

        public BabyManager.BabyDetail GetSelectedBabyDetail()
        {
            BabyManager.BabyDetail detail = null;
            if (babyInfoRoot != null)
            {
                detail = babyInfoRoot.curSelectedBabyDetailData;
            }
            return detail;
        }

        /// <summary>
        /// Ignores the loaded component and uses babyInfoRoot, which must already have been set
        /// through BindInfoRoot when this callback runs.
        /// </summary>
        private void OnRootLoaded(Component com)
        {
            babyInfoRoot.ShowBabyInfo(true);
        }
    }
}
