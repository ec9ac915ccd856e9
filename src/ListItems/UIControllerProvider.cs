/*
 * Gives get-or-create access to named UI controllers kept in UIControllerManager. Each static
 * getter looks its controller up under a fixed key. When nothing of the expected type is there,
 * the getter removes whatever holds the key, builds a new controller and registers it, so the
 * caller always receives an instance. All but three getters pass the key to the constructor.
 * Repeat calls return the same object as long as the controller ends up stored under that key.
 */
using UnityEngine;
using LANRAREL;

namespace ListItems
{
    internal static class UIControllerProvider
    {
        /// <summary>
        /// Handles three cases. A GameHelperController already under the key is returned as is. An
        /// empty key makes the Remove a no-op, and a new controller is added. An object of another
        /// type makes the typed lookup return null, so that object is removed and the new one
        /// registered.
        /// </summary>
        public static ActivityControllers.GameHelperController GetGameHelper()
        {
            string name = "UIGameHelperController";
            // Null both when the key is absent and when it holds another type.
            ActivityControllers.GameHelperController uIGameHelperController = UIControllerManager.GetUIController<ActivityControllers.GameHelperController>(name);
            if (uIGameHelperController == null)
            {
                // Clears a wrong-type entry so AddUIController, which refuses taken keys, can
                // store the new one. The removed object is not asked to Unsubscribe.
                UIControllerManager.RemoveUIController(name);
                uIGameHelperController = new ActivityControllers.GameHelperController(name);
                // The result of AddUIController is not checked, so the new instance is returned
                // even if registration is refused.
                UIControllerManager.AddUIController(uIGameHelperController);
            }
            return uIGameHelperController;
        }

        /// <summary>
        /// Stores a LevelUpHintController under UILevelupHintController; note the lower-case u in
        /// the key, which must match exactly.
        /// </summary>
        public static ActivityControllers.LevelUpHintController GetLevelupHint()
        {
            string name = "UILevelupHintController";
            ActivityControllers.LevelUpHintController uILevelupHintController = UIControllerManager.GetUIController<ActivityControllers.LevelUpHintController>(name);
            if (uILevelupHintController == null)
            {
                UIControllerManager.RemoveUIController(name);
                uILevelupHintController = new ActivityControllers.LevelUpHintController(name);
                UIControllerManager.AddUIController(uILevelupHintController);
            }
            return uILevelupHintController;
        }
        /// <summary>
        /// Looks up UIItemHintController as an ItemHintController. Anything else stored under that
        /// key is discarded for a fresh instance named with the key.
        /// </summary>
        public static ActivityControllers.ItemHintController GetItemHint()
        {
            string name = "UIItemHintController";
            ActivityControllers.ItemHintController uIItemHintController = UIControllerManager.GetUIController<ActivityControllers.ItemHintController>(name);
            if (uIItemHintController == null)
            {
                UIControllerManager.RemoveUIController(name);
                uIItemHintController = new ActivityControllers.ItemHintController(name);
                UIControllerManager.AddUIController(uIItemHintController);
            }
            return uIItemHintController;
        }
        /// <summary>
        /// The key says ClubMain while the class is ClubController. Code looking up
        /// UIClubMainController directly reaches the same object.
        /// </summary>
        public static ActivityControllers.ClubController GetClubMain()
        {
            string name = "UIClubMainController";
            ActivityControllers.ClubController uIClubMainController = UIControllerManager.GetUIController<ActivityControllers.ClubController>(name);
            if (uIClubMainController == null)
            {
                UIControllerManager.RemoveUIController(name);
                uIClubMainController = new ActivityControllers.ClubController(name);
                UIControllerManager.AddUIController(uIClubMainController);
            }
            return uIClubMainController;
        }
        /// <summary>
        /// Returns the AdBoardController kept under UIActivityAdBoardController. It creates one on
        /// first use or when the key holds another class.
        /// </summary>
        public static ActivityControllers.AdBoardController GetActivityAdBoard()
        {
            string name = "UIActivityAdBoardController";
            ActivityControllers.AdBoardController uIActivityAdBoardController = UIControllerManager.GetUIController<ActivityControllers.AdBoardController>(name);
            if (uIActivityAdBoardController == null)
            {
                UIControllerManager.RemoveUIController(name);
                uIActivityAdBoardController = new ActivityControllers.AdBoardController(name);
                UIControllerManager.AddUIController(uIActivityAdBoardController);
            }
            return uIActivityAdBoardController;
        }
        /// <summary>
        /// A SelectListController is stored under UICoveredSelectController. A lookup of the same
        /// class under a different key would get a separate instance.
        /// </summary>
        public static ActivityControllers.SelectListController GetCoveredSelect()
        {
            string name = "UICoveredSelectController";
            ActivityControllers.SelectListController uICoveredSelectController = UIControllerManager.GetUIController<ActivityControllers.SelectListController>(name);
            if (uICoveredSelectController == null)
            {
                UIControllerManager.RemoveUIController(name);
                uICoveredSelectController = new ActivityControllers.SelectListController(name);
                UIControllerManager.AddUIController(uICoveredSelectController);
            }
            return uICoveredSelectController;
        }
        /// <summary>
        /// The first call registers a new ChapterController. Later calls return that object until
        /// the key is removed, for example by ClearUIController.
        /// </summary>
        public static ActivityControllers.ChapterController GetChapter()
        {
            string name = "UIChapterController";
            ActivityControllers.ChapterController uIChapterController = UIControllerManager.GetUIController<ActivityControllers.ChapterController>(name);
            if (uIChapterController == null)
            {
                UIControllerManager.RemoveUIController(name);
                uIChapterController = new ActivityControllers.ChapterController(name);
                UIControllerManager.AddUIController(uIChapterController);
            }
            return uIChapterController;
        }
        /// <summary>
        /// Gets or creates the StarArenaController under UIStarArenaController. Another
        /// ControllerBase subtype under that key is dropped without Unsubscribe.
        /// </summary>
        public static StarArenaController GetStarArena()
        {
            string name = "UIStarArenaController";
            StarArenaController uIStarArenaController = UIControllerManager.GetUIController<StarArenaController>(name);
            if (uIStarArenaController == null)
            {
                UIControllerManager.RemoveUIController(name);
                uIStarArenaController = new StarArenaController(name);
                UIControllerManager.AddUIController(uIStarArenaController);
            }
            return uIStarArenaController;
        }
        /// <summary>
        /// Returns a WaitingHintPage, stored under UIWaitingHintController even though the class
        /// name ends in Page.
        /// </summary>
        public static WaitingHintPage GetWaitingHint()
        {
            string name = "UIWaitingHintController";
            WaitingHintPage uIWaitingHintController = UIControllerManager.GetUIController<WaitingHintPage>(name);
            if (uIWaitingHintController == null)
            {
                UIControllerManager.RemoveUIController(name);
                uIWaitingHintController = new WaitingHintPage(name);
                UIControllerManager.AddUIController(uIWaitingHintController);
            }
            return uIWaitingHintController;
        }
        /// <summary>
        /// Gets or creates StarTutorialController under UIStarTutorialController, passing that key
        /// to the constructor.
        /// </summary>
        public static StarTutorialController GetStarTutorial()
        {
            string name = "UIStarTutorialController";
            StarTutorialController uIStarTutorialController = UIControllerManager.GetUIController<StarTutorialController>(name);
            if (uIStarTutorialController == null)
            {
                UIControllerManager.RemoveUIController(name);
                uIStarTutorialController = new StarTutorialController(name);
                UIControllerManager.AddUIController(uIStarTutorialController);
            }
            return uIStarTutorialController;
        }
        /// <summary>
        /// Builds a FastBuyController only when the typed lookup under UIFastBuyController misses.
        /// </summary>
        public static FastBuyController GetFastBuy()
        {
            string name = "UIFastBuyController";
            FastBuyController uIFastBuyController = UIControllerManager.GetUIController<FastBuyController>(name);
            if (uIFastBuyController == null)
            {
                UIControllerManager.RemoveUIController(name);
                uIFastBuyController = new FastBuyController(name);
                UIControllerManager.AddUIController(uIFastBuyController);
            }
            return uIFastBuyController;
        }
        /// <summary>
        /// Keeps an ItemRenewController under the shorter key UIRenewController.
        /// </summary>
        public static ActivityControllers.ItemRenewController GetRenew()
        {
            string name = "UIRenewController";
            ActivityControllers.ItemRenewController uIRenewController = UIControllerManager.GetUIController<ActivityControllers.ItemRenewController>(name);
            if (uIRenewController == null)
            {
                UIControllerManager.RemoveUIController(name);
                uIRenewController = new ActivityControllers.ItemRenewController(name);
                UIControllerManager.AddUIController(uIRenewController);
            }
            return uIRenewController;
        }
        /// <summary>
        /// Stores a TutorialGuideController under UIPlayerGuideController. The names differ, so
        /// trace its users by the key string, not the class.
        /// </summary>
        public static TutorialGuideController GetPlayerGuide()
        {
            string name = "UIPlayerGuideController";
            TutorialGuideController uIPlayerGuideController = UIControllerManager.GetUIController<TutorialGuideController>(name);
            if (uIPlayerGuideController == null)
            {
                UIControllerManager.RemoveUIController(name);
                uIPlayerGuideController = new TutorialGuideController(name);
                UIControllerManager.AddUIController(uIPlayerGuideController);
            }
            return uIPlayerGuideController;
        }
        /// <summary>
        /// Gets or creates the GiveController under UIGiveController.
        /// </summary>
        public static GiveController GetGive()
        {
            string name = "UIGiveController";
            GiveController uIGiveController = UIControllerManager.GetUIController<GiveController>(name);
            if (uIGiveController == null)
            {
                UIControllerManager.RemoveUIController(name);
                uIGiveController = new GiveController(name);
                UIControllerManager.AddUIController(uIGiveController);
            }
            return uIGiveController;
        }
        /// <summary>
        /// Gets or creates the StartServerActivityController under UIStartServerActivityController.
        /// </summary>
        public static ActivityControllers.StartServerActivityController GetStartServerActivity()
        {
            string name = "UIStartServerActivityController";
            ActivityControllers.StartServerActivityController uIStartServerActivityController = UIControllerManager.GetUIController<ActivityControllers.StartServerActivityController>(name);
            if (uIStartServerActivityController == null)
            {
                UIControllerManager.RemoveUIController(name);
                uIStartServerActivityController = new ActivityControllers.StartServerActivityController(name);
                UIControllerManager.AddUIController(uIStartServerActivityController);
            }
            return uIStartServerActivityController;
        }
        /// <summary>
        /// Gets or creates the ActivityMainController under UIActivityMainController, replacing any
        /// object of another type there.
        /// </summary>
        public static ActivityControllers.ActivityMainController GetActivityMain()
        {
            string name = "UIActivityMainController";
            ActivityControllers.ActivityMainController uIActivityMainController = UIControllerManager.GetUIController<ActivityControllers.ActivityMainController>(name);
            if (uIActivityMainController == null)
            {
                UIControllerManager.RemoveUIController(name);
                uIActivityMainController = new ActivityControllers.ActivityMainController(name);
                UIControllerManager.AddUIController(uIActivityMainController);
            }
            return uIActivityMainController;
        }
        /// <summary>
        /// Returns the RechargeController registered as UIRechargeController, creating it on a
        /// miss.
        /// </summary>
        public static RechargeController GetRecharge()
        {
            string name = "UIRechargeController";
            RechargeController uIRechargeController = UIControllerManager.GetUIController<RechargeController>(name);
            if (uIRechargeController == null)
            {
                UIControllerManager.RemoveUIController(name);
                uIRechargeController = new RechargeController(name);
                UIControllerManager.AddUIController(uIRechargeController);
            }
            return uIRechargeController;
        }
        /// <summary>
        /// Returns the InviteController under UIInviteController, creating and registering it when
        /// absent or of another type.
        /// </summary>
        public static ActivityControllers.InviteController GetInvite()
        {
            string name = "UIInviteController";
            ActivityControllers.InviteController uIInviteController = UIControllerManager.GetUIController<ActivityControllers.InviteController>(name);
            if (uIInviteController == null)
            {
                UIControllerManager.RemoveUIController(name);
                uIInviteController = new ActivityControllers.InviteController(name);
                UIControllerManager.AddUIController(uIInviteController);
            }
            return uIInviteController;
        }
        /// <summary>
        /// The key UILotteryTigerController holds a TigerLotteryController; the word order differs
        /// between key and class.
        /// </summary>
        public static ActivityControllers.TigerLotteryController GetLotteryTiger()
        {
            string name = "UILotteryTigerController";
            ActivityControllers.TigerLotteryController uILotteryTigerController = UIControllerManager.GetUIController<ActivityControllers.TigerLotteryController>(name);
            if (uILotteryTigerController == null)
            {
                UIControllerManager.RemoveUIController(name);
                uILotteryTigerController = new ActivityControllers.TigerLotteryController(name);
                UIControllerManager.AddUIController(uILotteryTigerController);
            }
            return uILotteryTigerController;
        }
        /// <summary>
        /// The key CreateRoomInfoController has no UI prefix. Each RoomInfoController built here
        /// subscribes its own protocol handler on the message bus in its constructor.
        /// </summary>
        public static RoomInfoController GetCreateRoomInfo()
        {
            string name = "CreateRoomInfoController";
            RoomInfoController cRI = UIControllerManager.GetUIController<RoomInfoController>(name);
            if (cRI == null)
            {
                UIControllerManager.RemoveUIController(name);
                cRI = new RoomInfoController(name);
                UIControllerManager.AddUIController(cRI);
            }
            return cRI;
        }
        /// <summary>
        /// Stores the shopping cart as a ShopController2 under UIShoppingCartController, separate
        /// from the ShopController that GetShop returns.
        /// </summary>
        public static ShopController2 GetShoppingCart()
        {
            string name = "UIShoppingCartController";
            ShopController2 uIShoppingCartController = UIControllerManager.GetUIController<ShopController2>(name);
            if (uIShoppingCartController == null)
            {
                UIControllerManager.RemoveUIController(name);
                uIShoppingCartController = new ShopController2(name);
                UIControllerManager.AddUIController(uIShoppingCartController);
            }
            return uIShoppingCartController;
        }
        /// <summary>
        /// Stores a NavigationPresenter under UINavigationPageController.
        /// </summary>
        public static NavigationPresenter GetNavigationPage()
        {
            string name = "UINavigationPageController";
            NavigationPresenter uINavigationPageController = UIControllerManager.GetUIController<NavigationPresenter>(name);
            if (uINavigationPageController == null)
            {
                UIControllerManager.RemoveUIController(name);
                uINavigationPageController = new NavigationPresenter(name);
                UIControllerManager.AddUIController(uINavigationPageController);
            }
            return uINavigationPageController;
        }
        /// <summary>
        /// Built with the parameterless constructor, so the key it is stored under comes from
        /// ShopController's own Name rather than this string. A later call finds it again only if
        /// that Name is UIShopController.
        /// </summary>
        public static ShopController GetShop()
        {
            string name = "UIShopController";
            ShopController uIShopController = UIControllerManager.GetUIController<ShopController>(name);
            if (uIShopController == null)
            {
                UIControllerManager.RemoveUIController(name);
                uIShopController = new ShopController();
                UIControllerManager.AddUIController(uIShopController);
            }
            return uIShopController;
        }
        /// <summary>
        /// Gets or creates the SysMessageController under UISysMessageController, distinct from the
        /// notification controller below.
        /// </summary>
        public static SysMessageController GetSysMessage()
        {
            string name = "UISysMessageController";
            SysMessageController uISysMessageController = UIControllerManager.GetUIController<SysMessageController>(name);
            if (uISysMessageController == null)
            {
                UIControllerManager.RemoveUIController(name);
                uISysMessageController = new SysMessageController(name);
                UIControllerManager.AddUIController(uISysMessageController);
            }
            return uISysMessageController;
        }
        /// <summary>
        /// Like GetShop, uses a parameterless constructor, so the stored key is
        /// MainMenuController's own Name. This lookup hits only if that Name equals
        /// UIMainMenuController.
        /// </summary>
        public static ActivityControllers.MainMenuController GetMainMenu()
        {
            string name = "UIMainMenuController";
            ActivityControllers.MainMenuController uIMainMenuController = UIControllerManager.GetUIController<ActivityControllers.MainMenuController>(name);
            if (uIMainMenuController == null)
            {
                UIControllerManager.RemoveUIController(name);
                uIMainMenuController = new ActivityControllers.MainMenuController();
                UIControllerManager.AddUIController(uIMainMenuController);
            }
            return uIMainMenuController;
        }
        /// <summary>
        /// Also uses a parameterless constructor; the lookup under UIItemBagController depends on
        /// ItemBagController's Name matching it.
        /// </summary>
        public static ActivityControllers.ItemBagController GetItemBag()
        {
            string name = "UIItemBagController";
            ActivityControllers.ItemBagController uIItemBagController = UIControllerManager.GetUIController<ActivityControllers.ItemBagController>(name);
            if (uIItemBagController == null)
            {
                UIControllerManager.RemoveUIController(name);
                uIItemBagController = new ActivityControllers.ItemBagController();
                UIControllerManager.AddUIController(uIItemBagController);
            }
            return uIItemBagController;
        }
        /// <summary>
        /// Gets or creates the WaitingRoomController under UIWaitingRoomController.
        /// </summary>
        public static WaitingRoomController GetWaitingRoom()
        {
            string name = "UIWaitingRoomController";
            WaitingRoomController uIWaitingRoomController = UIControllerManager.GetUIController<WaitingRoomController>(name);
            if (uIWaitingRoomController == null)
            {
                UIControllerManager.RemoveUIController(name);
                uIWaitingRoomController = new WaitingRoomController(name);
                UIControllerManager.AddUIController(uIWaitingRoomController);
            }
            return uIWaitingRoomController;
        }
        /// <summary>
        /// The key says Setting while the class is SystemSettingsController; the exact key string
        /// is what callers must use.
        /// </summary>
        public static SystemSettingsController GetSystemSetting()
        {
            string name = "UISystemSettingController";
            SystemSettingsController uISystemSettingController = UIControllerManager.GetUIController<SystemSettingsController>(name);
            if (uISystemSettingController == null)
            {
                UIControllerManager.RemoveUIController(name);
                uISystemSettingController = new SystemSettingsController(name);
                UIControllerManager.AddUIController(uISystemSettingController);
            }
            return uISystemSettingController;
        }
        /// <summary>
        /// Stores a DanceSceneController under UICreateDanceSceneController.
        /// </summary>
        public static ActivityControllers.DanceSceneController GetCreateDanceScene()
        {
            string name = "UICreateDanceSceneController";
            ActivityControllers.DanceSceneController uICreateDanceSceneController = UIControllerManager.GetUIController<ActivityControllers.DanceSceneController>(name);
            if (uICreateDanceSceneController == null)
            {
                UIControllerManager.RemoveUIController(name);
                uICreateDanceSceneController = new ActivityControllers.DanceSceneController(name);
                UIControllerManager.AddUIController(uICreateDanceSceneController);
            }
            return uICreateDanceSceneController;
        }
        /// <summary>
        /// Stores a RoleCreateController under UIRoleCreateRoomController.
        /// </summary>
        public static RoleCreateController GetRoleCreateRoom()
        {
            string name = "UIRoleCreateRoomController";
            RoleCreateController roleCreateRoomController = UIControllerManager.GetUIController<RoleCreateController>(name);
            if (roleCreateRoomController == null)
            {
                UIControllerManager.RemoveUIController(name);
                roleCreateRoomController = new RoleCreateController(name);
                UIControllerManager.AddUIController(roleCreateRoomController);
            }
            return roleCreateRoomController;
        }
        /// <summary>
        /// Stores a HallRoomPage under UIWaitHallController. RoomInfoController.CreateRoutine goes
        /// through this getter, while RoomInfoController.Name reads the same key from
        /// UIControllerManager and needs it already registered.
        /// </summary>
        public static HallRoomPage GetWaitHall()
        {
            string name = "UIWaitHallController";
            HallRoomPage waitRoomSceneController = UIControllerManager.GetUIController<HallRoomPage>(name);
            if (waitRoomSceneController == null)
            {
                UIControllerManager.RemoveUIController(name);
                waitRoomSceneController = new HallRoomPage(name);
                UIControllerManager.AddUIController(waitRoomSceneController);
            }
            return waitRoomSceneController;
        }
        /// <summary>
        /// Stores a ChatRoomController under UIChatController.
        /// </summary>
        public static ActivityControllers.ChatRoomController GetChat()
        {
            string name = "UIChatController";
            ActivityControllers.ChatRoomController chatController = UIControllerManager.GetUIController<ActivityControllers.ChatRoomController>(name);
            if (chatController == null)
            {
                UIControllerManager.RemoveUIController(name);
                chatController = new ActivityControllers.ChatRoomController(name);
                UIControllerManager.AddUIController(chatController);
            }
            return chatController;
        }
        /// <summary>
        /// Gets or creates the LoginController under UILoginController.
        /// </summary>
        public static ActivityControllers.LoginController GetLogin()
        {
            string name = "UILoginController";
            ActivityControllers.LoginController loginController = UIControllerManager.GetUIController<ActivityControllers.LoginController>(name);
            if (loginController == null)
            {
                UIControllerManager.RemoveUIController(name);
                loginController = new ActivityControllers.LoginController(name);
                UIControllerManager.AddUIController(loginController);
            }
            return loginController;
        }
        /// <summary>
        /// Gets or creates the PlayRoomController under UIPlayRoomController.
        /// </summary>
        public static PlayRoomController GetPlayRoom()
        {
            string name = "UIPlayRoomController";
            PlayRoomController playRoomScene = UIControllerManager.GetUIController<PlayRoomController>(name);
            if (playRoomScene == null)
            {
                UIControllerManager.RemoveUIController(name);
                playRoomScene = new PlayRoomController(name);
                UIControllerManager.AddUIController(playRoomScene);
            }
            return playRoomScene;
        }
        /// <summary>
        /// Gets or creates the RankController under UIRankController.
        /// </summary>
        public static RankController GetRank()
        {
            string name = "UIRankController";
            RankController rankController = UIControllerManager.GetUIController<RankController>(name);
            if (rankController == null)
            {
                UIControllerManager.RemoveUIController(name);
                rankController = new RankController(name);
                UIControllerManager.AddUIController(rankController);
            }
            return rankController;
        }
        /// <summary>
        /// Gets or creates the SocialController under UISocialController.
        /// </summary>
        public static SocialController GetSocial()
        {
            string name = "UISocialController";
            SocialController sc = UIControllerManager.GetUIController<SocialController>(name);
            if (sc == null)
            {
                UIControllerManager.RemoveUIController(name);
                sc = new SocialController(name);
                UIControllerManager.AddUIController(sc);
            }
            return sc;
        }
        /// <summary>
        /// Uses the same key as the direct lookup in RoomInfoController.OpenPlayerMenu, so calling
        /// this first makes that lookup find the controller.
        /// </summary>
        public static PlayerMenuController GetPlayerMenu()
        {
            string name = "UIPlayerMenuController";
            PlayerMenuController pmc = UIControllerManager.GetUIController<PlayerMenuController>(name);
            if (pmc == null)
            {
                UIControllerManager.RemoveUIController(name);
                pmc = new PlayerMenuController(name);
                UIControllerManager.AddUIController(pmc);
            }
            return pmc;
        }
        /// <summary>
        /// Gets or creates the ChooseMusicController under UIChooseMusicController.
        /// </summary>
        public static ActivityControllers.ChooseMusicController GetChooseMusic()
        {
            string name = "UIChooseMusicController";
            ActivityControllers.ChooseMusicController uIChooseMusicController = UIControllerManager.GetUIController<ActivityControllers.ChooseMusicController>(name);
            if (uIChooseMusicController == null)
            {
                UIControllerManager.RemoveUIController(name);
                uIChooseMusicController = new ActivityControllers.ChooseMusicController(name);
                UIControllerManager.AddUIController(uIChooseMusicController);
            }
            return uIChooseMusicController;
        }
        /// <summary>
        /// Gets or creates the TaskController under UITaskController.
        /// </summary>
        public static TaskController GetTask()
        {
            string name = "UITaskController";
            TaskController uITaskController = UIControllerManager.GetUIController<TaskController>(name);
            if (uITaskController == null)
            {
                UIControllerManager.RemoveUIController(name);
                uITaskController = new TaskController(name);
                UIControllerManager.AddUIController(uITaskController);
            }
            return uITaskController;
        }
        /// <summary>
        /// Gets or creates the PersonalInfoController under UIPersonalInfoController.
        /// </summary>
        public static PersonalInfoController GetPersonalInfo()
        {
            string name = "UIPersonalInfoController";
            PersonalInfoController uIPersonalInfoController = UIControllerManager.GetUIController<PersonalInfoController>(name);
            if (uIPersonalInfoController == null)
            {
                UIControllerManager.RemoveUIController(name);
                uIPersonalInfoController = new PersonalInfoController(name);
                UIControllerManager.AddUIController(uIPersonalInfoController);
            }
            return uIPersonalInfoController;
        }
        /// <summary>
        /// Gets or creates the MailController under UIMailController.
        /// </summary>
        public static ActivityControllers.MailController GetMail()
        {
            string name = "UIMailController";
            ActivityControllers.MailController uIMailController = UIControllerManager.GetUIController<ActivityControllers.MailController>(name);
            if (uIMailController == null)
            {
                UIControllerManager.RemoveUIController(name);
                uIMailController = new ActivityControllers.MailController(name);
                UIControllerManager.AddUIController(uIMailController);
            }
            return uIMailController;
        }
        /// <summary>
        /// Gets or creates the ScoreListController under UIScoreListController.
        /// </summary>
        public static ScoreListController GetScoreList()
        {
            string name = "UIScoreListController";
            ScoreListController uIScoreListController = UIControllerManager.GetUIController<ScoreListController>(name);
            if (uIScoreListController == null)
            {
                UIControllerManager.RemoveUIController(name);
                uIScoreListController = new ScoreListController(name);
                UIControllerManager.AddUIController(uIScoreListController);
            }
            return uIScoreListController;
        }
        /// <summary>
        /// Gets or creates the SysNotificationController, a separate instance from GetSysMessage's
        /// controller.
        /// </summary>
        public static SysNotificationController GetSysNotification()
        {
            string name = "UISysNotificationController";
            SysNotificationController uISysNotificationController = UIControllerManager.GetUIController<SysNotificationController>(name);
            if (uISysNotificationController == null)
            {
                UIControllerManager.RemoveUIController(name);
                uISysNotificationController = new SysNotificationController(name);
                UIControllerManager.AddUIController(uISysNotificationController);
            }
            return uISysNotificationController;
        }

        /// <summary>
        /// Returns the VipController, keyed UIVIPController with VIP in capitals. Dictionary keys
        /// are case-sensitive here, so UIVipController would miss it.
        /// </summary>
        public static VipController GetVip()
        {
            string name = "UIVIPController";
            VipController uIVIPController = UIControllerManager.GetUIController<VipController>(name);
            if (uIVIPController == null)
            {
                UIControllerManager.RemoveUIController(name);
                uIVIPController = new VipController(name);
                UIControllerManager.AddUIController(uIVIPController);
            }
            return uIVIPController;
        }
        /// <summary>
        /// Stores a CoupleInfoController under UICoupleController.
        /// </summary>
        public static ActivityControllers.CoupleInfoController GetCouple()
        {
            string name = "UICoupleController";
            ActivityControllers.CoupleInfoController uICoupleController = UIControllerManager.GetUIController<ActivityControllers.CoupleInfoController>(name);
            if (uICoupleController == null)
            {
                UIControllerManager.RemoveUIController(name);
                uICoupleController = new ActivityControllers.CoupleInfoController(name);
                UIControllerManager.AddUIController(uICoupleController);
            }
            return uICoupleController;
        }
        /// <summary>
        /// Returns the InfoUpdateController. A fresh instance has no root until BindInfoRoot is
        /// called, and its coroutines read that root.
        /// </summary>
        public static InfoUpdateController GetUpdateInfo()
        {
            string name = "UIUpdateInfoController";
            InfoUpdateController getUIUpdateInfoController = UIControllerManager.GetUIController<InfoUpdateController>(name);
            if (getUIUpdateInfoController == null)
            {
                UIControllerManager.RemoveUIController(name);
                getUIUpdateInfoController = new InfoUpdateController(name);
                UIControllerManager.AddUIController(getUIUpdateInfoController);
            }
            return getUIUpdateInfoController;
        }
        /// <summary>
        /// Gets or creates the SyntheticController under UISyntheticController.
        /// </summary>
        public static SyntheticController GetSynthetic()
        {
            string name = "UISyntheticController";
            SyntheticController syntheticController = UIControllerManager.GetUIController<SyntheticController>(name);
            if (syntheticController == null)
            {
                UIControllerManager.RemoveUIController(name);
                syntheticController = new SyntheticController(name);
                UIControllerManager.AddUIController(syntheticController);
            }
            return syntheticController;
        }
        /// <summary>
        /// Gets or creates the FriendCenterController under UIFriendCenterController.
        /// </summary>
        public static ActivityControllers.FriendCenterController GetFriendCenter()
        {
            string name = "UIFriendCenterController";
            ActivityControllers.FriendCenterController uIFriendCenterController = UIControllerManager.GetUIController<ActivityControllers.FriendCenterController>(name);
            if (uIFriendCenterController == null)
            {
                UIControllerManager.RemoveUIController(name);
                uIFriendCenterController = new ActivityControllers.FriendCenterController(name);
                UIControllerManager.AddUIController(uIFriendCenterController);
            }
            return uIFriendCenterController;
        }
        /// <summary>
        /// Gets or creates the BabyInfoController under UIBabyInfoController.
        /// </summary>
        public static ActivityControllers.BabyInfoController GetBabyInfo()
        {
            string name = "UIBabyInfoController";
            ActivityControllers.BabyInfoController uIBabyInfoController = UIControllerManager.GetUIController<ActivityControllers.BabyInfoController>(name);
            if (uIBabyInfoController == null)
            {
                UIControllerManager.RemoveUIController(name);
                uIBabyInfoController = new ActivityControllers.BabyInfoController(name);
                UIControllerManager.AddUIController(uIBabyInfoController);
            }
            return uIBabyInfoController;
        }
        /// <summary>
        /// Gets or creates the BabySkillController, kept apart from the baby info controller under
        /// its own key.
        /// </summary>
        public static ActivityControllers.BabySkillController GetBabySkill()
        {
            string name = "UIBabySkillController";
            ActivityControllers.BabySkillController uIBabySkillController = UIControllerManager.GetUIController<ActivityControllers.BabySkillController>(name);
            if (uIBabySkillController == null)
            {
                UIControllerManager.RemoveUIController(name);
                uIBabySkillController = new ActivityControllers.BabySkillController(name);
                UIControllerManager.AddUIController(uIBabySkillController);
            }
            return uIBabySkillController;
        }

        /// <summary>
        /// Gets or creates the TopicLotteryController, separate from the TigerLotteryController of
        /// GetLotteryTiger.
        /// </summary>
        public static TopicLotteryController GetTopicLottery()
        {
            string name = "UITopicLotteryController";
            TopicLotteryController uITopicLotteryController = UIControllerManager.GetUIController<TopicLotteryController>(name);
            if (uITopicLotteryController == null)
            {
                UIControllerManager.RemoveUIController(name);
                uITopicLotteryController = new TopicLotteryController(name);
                UIControllerManager.AddUIController(uITopicLotteryController);
            }
            return uITopicLotteryController;
        }
    }
}
