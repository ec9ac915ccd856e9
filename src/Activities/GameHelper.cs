/*
 * Turns a configured helper element into an action that opens a game screen. Execute resets the
 * shared message and auto-close state, then uses the element's target to pick a handler from a
 * dictionary filled once in the constructor. Each handler fetches its UI controller, acts only for
 * the method numbers it knows and returns whether it handled the request. Handlers may change the
 * message or auto-close state along the way, so callers read Message() and AutoClose() after
 * Execute returns. A single lazily created instance is shared through Instance().
 */
namespace Activities
{
    using Metadata = Metadata;
    using System.Collections.Generic;
    using ListItems;
    using ActivityControllers;
    using Gameplay;
    public class GameHelper
    {
        /// <summary>
        /// Handler signature: the element's target, a method number that selects the action, and
        /// optional int and string parameters, which may be null; the result tells Execute whether
        /// the request was handled.
        /// </summary>
        public delegate bool HelperAction(Metadata.GameHelperTarget target, int method, int[] intparams, string[] stringparams);

        /// <summary>
        /// Text for the caller to show after an action; Execute resets it to null, and only
        /// OpenWaitHall sets it.
        /// </summary>
        private string message;
        /// <summary>
        /// Starts each Execute as the inverse of keep_helper_open; handlers clear it when they show
        /// a hint instead of opening a screen, so the helper stays visible.
        /// </summary>
        private bool autoClose;
        /// <summary>
        /// Targets missing from this map make Execute return false. Dictionary.Add throws on a
        /// duplicate key, so adding a second handler for the same target here would fail in the
        /// constructor.
        /// </summary>
        private Dictionary<Metadata.GameHelperTarget, HelperAction> actions = new Dictionary<Metadata.GameHelperTarget, HelperAction>();
        private static GameHelper instance;

        /// <summary>
        /// Registers thirteen handlers, one per target; the dictionary is fixed after this and
        /// never changed later.
        /// </summary>
        private GameHelper()
        {
            this.actions.Add(Metadata.GameHelperTarget.ItemBag, new HelperAction(this.OpenItemBag));
            this.actions.Add(Metadata.GameHelperTarget.Shop, new HelperAction(this.OpenShop));
            this.actions.Add(Metadata.GameHelperTarget.ShoppingCart, new HelperAction(this.OpenShoppingCart));
            this.actions.Add(Metadata.GameHelperTarget.Social, new HelperAction(this.OpenSocial));
            this.actions.Add(Metadata.GameHelperTarget.Task, new HelperAction(this.OpenTask));
            this.actions.Add(Metadata.GameHelperTarget.ItemOper, new HelperAction(this.HandleItemOperation));
            this.actions.Add(Metadata.GameHelperTarget.Activity, new HelperAction(this.OpenActivity));
            this.actions.Add(Metadata.GameHelperTarget.Career, new HelperAction(this.OpenCareer));
            this.actions.Add(Metadata.GameHelperTarget.Rank, new HelperAction(this.OpenRank));
            this.actions.Add(Metadata.GameHelperTarget.Synthetic, new HelperAction(this.OpenSynthetic));
            this.actions.Add(Metadata.GameHelperTarget.WaitHall, new HelperAction(this.OpenWaitHall));
            this.actions.Add(Metadata.GameHelperTarget.PersonalInfo, new HelperAction(this.OpenPersonalInfo));
            this.actions.Add(Metadata.GameHelperTarget.MakeFriend, new HelperAction(this.OpenMakeFriend));
        }

        /// <summary>
        /// Creates the instance on first use and returns that same object on later calls.
        /// </summary>
        public static GameHelper Instance()
        {
            if (instance == null)
            {
                instance = new GameHelper();
            }
            return instance;
        }

        /// <summary>
        /// Worked example: target Shop, method 0, int_param {2, 1001, 1002}, keep_helper_open false
        /// gives autoClose true, then the shop opens on tab 2 showing only items 1001 and 1002, and
        /// true is returned.
        /// </summary>
        public bool Execute(Metadata.GameHelperElement element)
        {
            HelperAction action = null;
            // The reset must happen before dispatch, because handlers such as OpenWaitHall
            // overwrite these values; otherwise a message from an earlier call would leak into
            // this one.
            this.SetMessage(null);
            this.SetAutoClose(!element.keep_helper_open);
            // An unknown target or a null delegate falls through to false, the same result as a
            // handler that rejects the method.
            if (this.actions.TryGetValue(element.target, out action) && (action != null))
            {
                return action(element.target, element.method, element.int_param, element.text_param);
            }
            return false;
        }

        /// <summary>
        /// Only method 0 shows the item bag; every other method returns false.
        /// </summary>
        private bool OpenItemBag(Metadata.GameHelperTarget nam, int method, int[] intparams, string[] stringparams)
        {
            ItemBagController uIController = UIControllerManager.GetUIController<ItemBagController>("UIItemBagController");
            if(method == 0) {
                uIController.SetBagShown(true);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Method 0 opens the shop with intparams[0] as the tab and any later ints as item ids to
        /// show; method 1 calls Name on the recharge controller. Other methods return false.
        /// </summary>
        private bool OpenShop(Metadata.GameHelperTarget nam, int method, int[] intparams, string[] stringparams)
        {
            ShopController uIController = UIControllerManager.GetUIController<ShopController>("UIShopController");
            RechargeController uICrl = UIControllerManager.GetUIController<RechargeController>("UIRechargeController");
            switch (method)
            {
                case 0:
                {
                    // The filter is installed only when a second int exists and is non-negative;
                    // for example {3, -1} opens tab 3 unfiltered, while {3, 501, 502} keeps just
                    // items 501 and 502.
                    if ((intparams != null) && (intparams.Length > 1) && (intparams[1] >= 0))
                    {
                        // The delegate captures intparams and compares against every entry from
                        // index 1 onward each time the shop tests an item.
                        uIController.SetItemFilter(delegate (ItemPictureController item) {
                            for (int i = 1; i < intparams.Length; i++)
                            {
                                if (item.shopItem.ItemID == intparams[i])
                                {
                                    return true;
                                }
                            }
                            return false;
                        });
                    }
                    // With no ints at all the tab argument is -1.
                    uIController.SetShopOpenTab(true, (((intparams != null) && (intparams.Length > 0)) ? intparams[0] : -1));
                    return true;
                }
                case 1:
                {
                    uICrl.Name();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Method 0 opens item selection through the item bag controller; other methods return
        /// false.
        /// </summary>
        private bool OpenShoppingCart(Metadata.GameHelperTarget nam, int method, int[] intparams, string[] stringparams)
        {
            ShopController2 uIController = UIControllerManager.GetUIController<ShopController2>("UIShoppingCartController");
            ItemBagController itemBagController = UIControllerManager.GetUIController<ItemBagController>("UIItemBagController");
            if (method == 0)
            {
                itemBagController.OpenItemSelect();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Method 0 opens the social screen; other methods return false.
        /// </summary>
        private bool OpenSocial(Metadata.GameHelperTarget nam, int method, int[] intparams, string[] stringparams)
        {
            SocialController uIController = UIControllerManager.GetUIController<SocialController>("UISocialController");
            if (method == 0)
            {
                uIController.OpenSocial(true);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Method 0 shows the task screen with 0 as its second argument; other methods return
        /// false.
        /// </summary>
        private bool OpenTask(Metadata.GameHelperTarget nam, int method, int[] intparams, string[] stringparams)
        {
            TaskController uIController = UIControllerManager.GetUIController<TaskController>("UITaskController");
            if (method == 0)
            {
                uIController.ShowTask(true, 0);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false for every method, so Execute reports ItemOper elements as not handled.
        /// </summary>
        private bool HandleItemOperation(Metadata.GameHelperTarget nam, int method, int[] intparams, string[] stringparams)
        {
            return false;
        }

        /// <summary>
        /// Method 0 opens the club main view through ToggleMain(true); other methods return false.
        /// </summary>
        private bool OpenMakeFriend(Metadata.GameHelperTarget nam, int method, int[] intparams, string[] stringparams)
        {
            ClubController uIController = UIControllerManager.GetUIController<ClubController>("UIClubMainController");
            if (method == 0)
            {
                uIController.ToggleMain(true);
                return true;
            }
            return false;
        }

        /// <summary>
        /// With method 0, a first int selects the entry passed to OpenAndSelect; with no ints
        /// StartRoutine runs instead. Both paths return true.
        /// </summary>
        private bool OpenActivity(Metadata.GameHelperTarget nam, int method, int[] intparams, string[] stringparams)
        {
            ActivityMainController uIController = UIControllerManager.GetUIController<ActivityMainController>("UIActivityMainController");
            if (method == 0)
            {
                if ((intparams != null) && (intparams.Length > 0))
                {
                    uIController.OpenAndSelect(intparams[0]);
                }
                else
                {
                    uIController.StartRoutine();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// A value of zero or less from LoverId stops the screen from opening: the optional
        /// hint in stringparams[0] is shown and the helper stays open, yet true is still returned.
        /// </summary>
        private bool OpenPersonalInfo(Metadata.GameHelperTarget nam, int method, int[] intparams, string[] stringparams)
        {
            PersonalInfoController uIController = UIControllerManager.GetUIController<PersonalInfoController>("UIPersonalInfoController");
            if(method == 0) {
                if (LocalPlayer.GetInstance().LoverId() <= 0L) {
                    // Only stringparams[0] is read; an empty array shows no hint.
                    if ((stringparams != null) && (stringparams.Length > 0) && !string.IsNullOrEmpty(stringparams[0])) {
                        SysMessageController.Popup(stringparams[0]);
                    }

                    this.SetAutoClose(false);
                    
                    return true;
                }else {
                    // The controller is given the local player's id from GetId.
                    uIController.SetLoverId(LocalPlayer.GetInstance().GetId());
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// A positive intparams[0] is passed as the third argument of SetProgress for method 0 and
        /// as the second of OpenProgress for method 1; zero, negative or missing values become -1.
        /// For example, method 1 with {7} calls OpenProgress(-1, 7, -1).
        /// </summary>
        private bool OpenCareer(Metadata.GameHelperTarget nam, int method, int[] intparams, string[] stringparams)
        {
            ChapterController uIController = UIControllerManager.GetUIController<ChapterController>("UIChapterController");
            switch (method) {
                case 0:
                    if ((intparams != null) && (intparams.Length >= 1) && (intparams[0] > 0)) {
                        uIController.SetProgress(-1, -1, intparams[0]);
                        return true;
                    }

                    uIController.SetProgress(-1, -1, -1);
                    return true;

                case 1:
                    if ((intparams != null) && (intparams.Length >= 1) && (intparams[0] > 0)) {
                        uIController.OpenProgress(-1, intparams[0], -1);
                        return true;
                    }

                    uIController.OpenProgress(-1, -1, -1);
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Method 0 casts a non-negative intparams[0] to RankTable, and negative or missing values
        /// use the enum's default (0). Method 1 opens nothing and only reports whether intparams[0]
        /// is positive.
        /// </summary>
        private bool OpenRank(Metadata.GameHelperTarget nam, int method, int[] intparams, string[] stringparams)
        {
            RankController uIController = UIControllerManager.GetUIController<RankController>("UIRankController");
            switch (method)
            {
                case 0:
                {
                    if ((intparams != null) && (intparams.Length > 0) && (intparams[0] >= 0))
                    {
                        uIController.ShowRank(true, (RankManager.RankTable) intparams[0]);
                    }
                    else
                    {
                        uIController.ShowRank(true, default(RankManager.RankTable));
                    }
                    return true;
                }
                case 1:
                {
                    if ((intparams != null) && (intparams.Length > 0) && (intparams[0] > 0))
                    {
                        return true;
                    }
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Takes its controller from UIControllerProvider rather than UIControllerManager.
        /// </summary>
        private bool OpenSynthetic(Metadata.GameHelperTarget nam, int method, int[] intparams, string[] stringparams)
        {
            SyntheticController controller = UIControllerProvider.GetSynthetic();
            if(method == 0) {
                // Fewer than two ints become {-1, -1} and extra ints are ignored; reassigning the
                // parameter leaves the element's own array untouched.
                if ((intparams == null) || (intparams.Length < 2)) {
                    intparams = new int[] { -1, -1 };
                }
                controller.OpenSyntheticViewer(intparams[0], intparams[1]);
                return true;
            }

            return false;
        }

        /// <summary>
        /// The wait-hall room opens only while the current world is RoleCreateRoom. In any other
        /// world the optional hint in stringparams[0] becomes Message() and the helper stays open.
        /// Method 0 returns true in both cases.
        /// </summary>
        private bool OpenWaitHall(Metadata.GameHelperTarget nam, int method, int[] intparams, string[] stringparams)
        {
            HallRoomPage waitController = UIControllerManager.GetUIController<HallRoomPage>("UIWaitHallController");
            if(method == 0) {
                if (WorldBase.Current().WorldType() != Metadata.WorldType.RoleCreateRoom) {
                    if ((stringparams != null) && (stringparams.Length > 0) && !string.IsNullOrEmpty(stringparams[0])) {
                        this.SetMessage(stringparams[0]);
                    }

                    this.SetAutoClose(false);
                }else {
                    waitController.OpenWaitHallRoom(true);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Holds the value from the latest Execute; null unless OpenWaitHall set a hint.
        /// </summary>
        public string Message()
        {
            return this.message;
        }

        private void SetMessage(string n)
        {
            this.message = n;
        }

        /// <summary>
        /// Read after Execute to decide whether to close the helper.
        /// </summary>
        public bool AutoClose()
        {
            return this.autoClose;
        }

        private void SetAutoClose(bool n)
        {
            this.autoClose = n;
        }
    }
}
