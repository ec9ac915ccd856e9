/*
 * Provides the data and the list-row proxy for the formula list, including icon loading. A
 * MakeItemListElement registers preload ranges. Entering a range calls StartLoading, which picks
 * the icon for the formula at FormulaIndex through MakeItemData.RefreshIcon and queues an async
 * check that refreshes the row once the download is done. Leaving the range calls StopLoading,
 * which destroys the icon and cancels the task.
 */
using App.Layout;
using DanceGame;
using Gameplay;
using LANRAREL.Rpcdata;
using Metadata;

namespace ActivityControllers
{
    public class MakeItemEntry : ListItemData
    {
        /// <summary>
        /// The previous task is passed back into Enqueue on each StartLoading, and StopLoading
        /// cancels and clears it.
        /// </summary>
        private AsyncTask loadTask;
        public MakeItemData ItemData = new MakeItemData();

        public MakeItemEntry()
        {
        }

        protected override void OnVisibilityChanged(bool visible)
        {
            // The icon is only dropped when the row becomes visible while inactive.
            if (!IsActive() && visible)
            {
                if (ItemData != null)
                {
                    ItemData.DestroyIcon();
                }
            }
            base.OnVisibilityChanged(visible);
        }

        public void StartLoading()
        {
            ItemData.RefreshIcon();
            loadTask = AsyncTask.Enqueue(loadTask, this, IsIconReady, OnIconReady);
        }

        public void StopLoading()
        {
            if (ItemData != null)
            {
                ItemData.ReleaseIcon();
            }
            AsyncTask.Cancel(loadTask);
            loadTask = null;
        }

        /// <summary>
        /// A missing data object or icon counts as ready, so the row is refreshed without an icon.
        /// </summary>
        private static bool IsIconReady(object target)
        {
            MakeItemEntry entry = target as MakeItemEntry;
            bool ready = true;
            if (entry.ItemData != null && entry.ItemData.Icon != null && !entry.ItemData.Icon.IsDone)
            {
                ready = false;
            }
            return ready;
        }

        /// <summary>
        /// Redraws the row once the icon is ready. Returning true marks the task as finished.
        /// </summary>
        private static bool OnIconReady(object target)
        {
            (target as MakeItemEntry).Refresh();
            return true;
        }
    }

    public class MakeItemData
    {
        /// <summary>
        /// Index into BabyManager's filtered formula list, valid only until the next FilterFormulas
        /// call.
        /// </summary>
        public int FormulaIndex;
        /// <summary>
        /// Item id shown on the row and used for its hint. It is 0 when no icon should be loaded.
        /// </summary>
        public int HintItemId;
        public ItemDisplay Icon;

        public MakeItemData()
        {
        }

        public void DestroyIcon()
        {
            if (Icon != null)
            {
                Icon.DestroyObject();
            }
            Icon = null;
        }

        /// <summary>
        /// A locked formula flagged to hide its product shows a configured placeholder item. Any
        /// other formula shows its male or female product according to the local player's gender.
        /// An existing icon for another item is destroyed before a new one is made.
        /// </summary>
        public void RefreshIcon()
        {
            ItemMakeFormulaTemplate formula = BabyManager.Instance().GetMakeFormula(FormulaIndex);
            if (formula != null)
            {
                bool locked = true;
                if (formula.unlockCondItemId == 0)
                {
                    locked = false;
                }
                GBabyWorkInfo workInfo = BabyManager.Instance().WorkInfo;
                if (workInfo != null && workInfo.work_unlock_skills != null && workInfo.work_unlock_skills.Contains(formula.unlockCondItemId))
                {
                    locked = false;
                }
                HintItemId = 0;
                if (locked && formula.is_hideItemLock)
                {
                    HintItemId = BabyManager.BabyConfig2.itemLockHolderItemId;
                }
                else if (LocalPlayer.GetInstance().CurrentGender() == Gender.Male)
                {
                    HintItemId = formula.generalMaleMakeItem.itemID;
                }
                else
                {
                    HintItemId = formula.generalFemaleMakeItem.itemID;
                }
                if (Icon != null && Icon.ID != HintItemId)
                {
                    Icon.DestroyObject();
                    Icon = null;
                }
                // A HintItemId of 0 leaves Icon null, so the row keeps its texture hidden.
                if (HintItemId > 0)
                {
                    if (Icon == null)
                    {
                        Icon = new PictureItem(HintItemId);
                    }
                    if (!Icon.IsDone)
                    {
                        Icon.StartDownload();
                    }
                }
            }
            else
            {
                if (Icon != null)
                {
                    Icon.DestroyObject();
                }
                Icon = null;
            }
        }

        public void ReleaseIcon()
        {
            if (Icon != null)
            {
                Icon.DestroyObject();
            }
            Icon = null;
        }
    }

    public class MakeItemListElement : ListItemProxy
    {
        public bool NeedsIconReload;

        public MakeItemListElement()
        {
            // Registers the range callbacks. The last one, CheckIconReload, tells the proxy
            // whether the row still needs an icon load.
            AddPreloadRangeWithReady(1f, 2f, 1f, 1f,
                new ListItemProxy.PreloadRange.RangeArriveDelegate(OnRangeEnter),
                new ListItemProxy.PreloadRange.RangeArriveDelegate(OnRangeExit),
                new ListItemProxy.PreloadRange.RangeArriveDelegate(CheckIconReload));
        }

        /// <summary>
        /// The flag stays true until OnRangeEnter resets it, even after this check stops finding a
        /// missing icon.
        /// </summary>
        private bool CheckIconReload(ListItemProxy proxy)
        {
            MakeItemEntry entry = proxy.GetItemData() as MakeItemEntry;
            if (entry != null && entry.ItemData != null)
            {
                if (entry.ItemData.Icon == null || !entry.ItemData.Icon.IsDone)
                {
                    NeedsIconReload = true;
                }
            }
            if (NeedsIconReload)
            {
                UnityEngine.Debug.Log("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~MakeItemListItem Icon Need Reload");
            }
            return NeedsIconReload;
        }

        /// <summary>
        /// Clears the reload flag after starting the load.
        /// </summary>
        private bool OnRangeEnter(ListItemProxy proxy)
        {
            (GetItemData() as MakeItemEntry).StartLoading();
            NeedsIconReload = false;
            return true;
        }

        private bool OnRangeExit(ListItemProxy proxy)
        {
            (GetItemData() as MakeItemEntry).StopLoading();
            return true;
        }
    }
}
