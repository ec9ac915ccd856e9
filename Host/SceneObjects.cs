// The engine's part at the dance: what the play room's scenes and screen hold and the round reads,
// put up by the start once the play room level has loaded, as the engine would load them. Scenes
// and screens are art, so each is blank: the play room scene's main camera (under the root its
// camera moves shift), the star resource scene's MBStarResource with blank effects and blank note
// prefabs, the play room screen's root (its dialogs are prefabs, absent), bound to its controller
// as the screen binds itself once made, the tutorial screen over the dialogs it makes, started, and
// the play room screen's heart dialog, which the results clear. In the waiting room, its scene's
// art object (MBWaitRoomArt, which adds the waiting room's camera and the behaviours that bring the
// players into the room once their looks have loaded). In the hall, its scene's fixed camera, the
// main-menu screen, the shopping cart's, the shop's, the item bag's, the update notice's, the
// activity and the club screens, started as the engine starts a screen once made. Also the first
// scene's UI cameras, which the start puts up first, and, in whatever level, the common-data
// level's object, kept across levels, whose blank children give the player guide its markers.
using UnityEngine;

public static class SceneObjects
{
	/// <summary>The UI cameras the first scene holds, blank, which the dialog manager takes on first use.</summary>
	public static void PutUpUICameras()
	{
		GameObject cameras = new GameObject("UICameras");
		for (int i = 1; i <= 7; i++)
		{
			new GameObject("UIOrthoCamera" + i, typeof(Camera), typeof(UICamera)).transform.parent = cameras.transform;
		}
		cameras.AddComponent<MBUICameras>();
	}

	/// <summary>
	/// Puts up what the loaded play or waiting room or hall has not got yet, and the common-data
	/// object in any level.
	/// </summary>
	public static void PutUp()
	{
		if (MBCollector.Instace == null)
		{
			// The common-data level's object (UIPrefabs_commonData), as its load makes it: registered
			// by its manager, kept across levels by its init script, which adds the collector, over
			// the blank children the collector hands on (the guide's two rectangles and four
			// arrows), then started as the level's load starts it.
			GameObject common = new GameObject("UIPrefabs_commonData", typeof(MBUICommonPrefabsManager));
			foreach (string name in new[] { "p_xinshouyindao07", "p_xinshouyindao08", "chengxu_xinshouyindao_arrowLeft",
				"chengxu_xinshouyindao_arrowRight", "chengxu_xinshouyindao_arrowUp",
				"chengxu_xinshouyindao_arrowDown" })
			{
				Put(common, name);
			}
			UICommonPrefabsInitScript.Initialise(common);
			MBCollector.Instace.StartOnce();
		}
		if (Application.loadedLevelName == Game.Instance.waitRoom && GameObject.Find("WaitRoomArt") == null)
		{
			new GameObject("WaitRoomArt").AddComponent<MBWaitRoomArt>();
		}
		if (Application.loadedLevelName == Metadata.WorldType.RoleCreateRoom.ToString())
		{
			PutUpHall();
		}
		DanceGame.DanceDirector director = DanceGame.DanceDirector.GetInstance();
		if (director.GetKind() == DanceGame.DanceType.c && director.IsReady() && GameObject.Find("VosLanes") == null)
		{
			// A four-key chart brings the level vos4key: once the director holds such a chart and is
			// ready, in whatever level is loaded, its lanes, one a key (D, F, J, K), each with the
			// children it takes its marks and hit effects from.
			GameObject lanes = new GameObject("VosLanes");
			KeyCode[] keys = { KeyCode.D, KeyCode.F, KeyCode.J, KeyCode.K };
			for (int i = 0; i < keys.Length; i++)
			{
				GameObject lane = Put(lanes, "lane" + i);
				foreach (string name in new[] { "GfxHitOnce", "GfxHitLong", "MarkHitOnce", "MarkHitLong", "Button", "HitTrack" })
				{
					Put(lane, name);
				}
				MBVosTrackSingleKey track = lane.AddComponent<MBVosTrackSingleKey>();
				track.index = i;
				track.key = keys[i];
			}
		}
		if (Application.loadedLevelName != Game.Instance.playRoom)
		{
			return;
		}
		if (Camera.main == null)
		{
			GameObject camera = new GameObject("Main Camera", typeof(Camera), typeof(MBCameraAnimation));
			camera.tag = "MainCamera";
			camera.transform.parent = new GameObject("CameraRoot").transform;
		}
		if (MBStarResource.Instance == null)
		{
			// Awake takes the effects from the children named after GfxType and the note prefabs
			// (one a direction) from the arrays the scene sets, so the object wakes once they are set.
			GameObject root = new GameObject("StarResource");
			root.SetActive(false);
			foreach (string name in System.Enum.GetNames(typeof(MBStarResource.GfxType)))
			{
				new GameObject(name).transform.parent = root.transform;
			}
			MBStarResource resource = root.AddComponent<MBStarResource>();
			GameObject note = new GameObject("Note");
			note.transform.parent = root.transform;
			// A touch note holds the ring that shrinks over its life (MBAutoTranslateTouchNote).
			GameObject touchNote = new GameObject("TouchNote");
			touchNote.transform.parent = root.transform;
			new GameObject("LifeTimeAeration").transform.parent = touchNote.transform;
			GameObject[] notes = new GameObject[10], touchNotes = new GameObject[10];
			for (int i = 0; i < notes.Length; i++)
			{
				notes[i] = note;
				touchNotes[i] = touchNote;
			}
			resource.NoteNormal = resource.NoteNormalPartner = resource.NoteStar = resource.NoteStarPartner = notes;
			resource.NoteLong = resource.NoteLongPartner = notes;
			resource.NoteStarTouch = resource.NoteStarTouchPartner = touchNotes;
			root.SetActive(true);
		}
		if (GameObject.Find("UIPlayRoomRoot") == null)
		{
			ListItems.PlayRoomController controller = ListItems.UIControllerProvider.GetPlayRoom();
			controller.SetPlayRoomView(new GameObject("UIPlayRoomRoot").AddComponent<UIPlayRoomRoot>());
		}
		if (UIPlayRoomDismiss.Instance == null)
		{
			// The play room screen's heart dialog (its root makes the component once its dialogs
			// are made), which the results clear after an arena round: the popup and the three
			// heart templates it finds.
			GameObject dialog = Put(GameObject.Find("UIPlayRoomRoot"), "dialog_manual");
			Put(dialog, "subdialog_missToCool");
			GameObject hearts = Put(dialog, "subdialog_manual");
			for (int i = 1; i <= 3; i++)
			{
				Put(Put(hearts, "sprite_manual" + i), "sprite_manual0");
			}
			dialog.AddComponent<UIPlayRoomDismiss>();
		}
		if (GameObject.Find("UITutorialRoot") == null)
		{
			// The tutorial screen's root, with the music source the tutorials play their clips on,
			// over the dialogs it makes (the title, the NPC's welcome and talk with the controls it
			// binds, the skip, and the instruction with its title, content and hint groups), started
			// as the engine starts a screen once made, which binds it to the tutorial's controller.
			GameObject screen = new GameObject("UITutorialRoot", typeof(AudioSource));
			Dialog(screen, "dialog_tutorialtitle");
			Dialog(screen, "dialog_tutorialnpc1", typeof(UILabel), "Label_instruction", typeof(UISprite),
				"subdialog_NPC/Sprite (common_sprite_a11)");
			Dialog(screen, "dialog_tutorialnpc", typeof(UISprite),
				"subdialog_NPC/Sprite (common_checkbox_a03_background)", typeof(BoxCollider), "subdialog_NPC/collider");
			Dialog(screen, "dialog_skip");
			Dialog(screen, "dialog_instruction", typeof(UICtrlGroup), "ctrlgroup_instructionContent",
				"ctrlgroup_instructionGesture", "ctrlgroup_instructionFourpieces", typeof(UILabel),
				"ctrlgroup_instructionContent/Label_instructioTitle",
				"ctrlgroup_instructionContent/Label_instructionContent");
			screen.AddComponent<UITutorialRoot>().StartOnce();
		}
	}

	/// <summary>
	/// The hall's fixed camera, which shows the previews, and the main-menu screen: its root (the
	/// lists' clipping panel) over its four dialogs with the controls it binds (the left menu's
	/// list, its switch, with a button's collider, which plays the list's tween, and the task
	/// button with its markers, the action menu's list and buttons, the player list, the menus' pop
	/// tweens), started as the engine starts a screen once made, which binds it to the main menu
	/// controller; so are the shopping cart's screen, which binds the cart to its controller, the
	/// shop's, the item bag's, the update notice's and the activity screens, each over the dialogs
	/// it makes, and the club screen, which binds itself to the club controller.
	/// </summary>
	static void PutUpHall()
	{
		if (GameObject.Find("FixedCamera") == null)
		{
			new GameObject("FixedCamera", typeof(Camera));
		}
		if (GameObject.Find("UIMainMenuRoot") == null)
		{
			GameObject root = new GameObject("UIMainMenuRoot", typeof(UIPanel));
			GameObject menu = Dialog(root, "dialog_mainmenu");
			GameObject left = Put(menu, "listDynamic_left", typeof(UIDynamicListView), typeof(TweenPosition));
			Put(menu, "ImageButton_left", typeof(UIButtonTween), typeof(BoxCollider)).GetComponent<UIButtonTween>()
				.tweenTarget = left;
			GameObject taskGuide = Put(menu, "ctrlgroup_taskGuide", typeof(UICtrlGroup));
			Put(taskGuide, "Button_taskGuide", typeof(UIButton));
			foreach (string marker in new[] { "ctrlgroup_completed", "ctrlgroup_newTask", "ctrlgroup_inProgress" })
			{
				Put(taskGuide, marker);
			}
			GameObject actions = Dialog(root, "dialog_actionlist");
			Put(Put(actions, "popregion_right", typeof(TweenPosition)), "listDynamic_right", typeof(UIDynamicListView));
			Put(actions, "ImageButton_right");
			GameObject pop = Put(actions, "Button_action");
			foreach (string label in new[] { "Label_single0", "Label_double0", "Label_single1", "Label_double1" })
			{
				Put(pop, label);
			}
			Dialog(root, "dialog_back");
			Put(Dialog(root, "dialog_playerlist"), "list_socialCategory", typeof(UIDynamicListView));
			root.AddComponent<UIMainMenuRoot>().StartOnce();
		}
		if (GameObject.Find("UIShoppingCartRoot") == null)
		{
			// The shopping cart's screen, its root the list's clipping panel: the cart with its list,
			// totals, the player's money and buttons, and the give, renew and fast buy dialogs, with
			// the controls they bind.
			GameObject cart = new GameObject("UIShoppingCartRoot", typeof(UIPanel));
			Dialog(cart, "dialog_shoppingcart", typeof(UILinearListView), "list_item", typeof(UILabel), "Label_costR",
				"Label_costRBinding", "Label_costG", "Label_haveR", "Label_haveRBinding", "Label_haveG",
				typeof(UIImageButton), "Button_buy", "Button_give", "Button_close");
			Dialog(cart, "dialog_give", typeof(UIInput), "Input_message", "Input_sendTo", typeof(UIImageButton),
				"Button_send", "Button_selectFriend");
			Dialog(cart, "dialog_renew", typeof(UILabel), "Label_nameTag", "Label_money_value",
				"Label_moneyNeeded_value", typeof(UISprite), "Sprite_itemColor", "Sprite_moneyType",
				"Sprite_moneyNeededType", typeof(UICheckbox), "Checkbox_7days", "Checkbox_forever", typeof(UITexture),
				"Texture");
			Dialog(cart, "dialog_quickbuy", typeof(UILabel), "Label_qucikBuyTitle", "Label_coin_RGolden_value",
				"Label_coin_RBlue_value", "Label_coin_G_value", "Label_coinNeed_RGolden_value",
				"Label_coinNeed_RBlue_value", "Label_coinNeed_G_value",
				"ctrlgroup_quickBuyItem/ctrlgroup_itemInfo/Label_price",
				"ctrlgroup_quickBuyItem/ctrlgroup_itemInfo/Label_nameTag", typeof(UISprite),
				"ctrlgroup_quickBuyItem/Sprite_itemColor", "ctrlgroup_quickBuyItem/ctrlgroup_itemInfo/Checkmark",
				"ctrlgroup_quickBuyItem/ctrlgroup_itemInfo/Sprite_coinType", typeof(UITexture),
				"ctrlgroup_quickBuyItem/Texture", typeof(UIInput),
				"ctrlgroup_quickBuyItem/subdialog_changeNumber/Input", typeof(UIButton),
				"ctrlgroup_quickBuyItem/subdialog_changeNumber/Button_add",
				"ctrlgroup_quickBuyItem/subdialog_changeNumber/Button_minus");
			cart.AddComponent<UIShoppingCartRoot>().StartOnce();
		}
		if (GameObject.Find("UIShopRoot") == null)
		{
			// The shop's screen, which its controller opens (as the hall's shop entry calls it), its
			// root the lists' clipping panel: the shop with its category and offer lists, the
			// player's money, the gender and mode checkboxes, its quick start (to the cart, its label
			// the cart's count) and close buttons (the close with a button's collider), bound to the
			// shop's controller.
			GameObject shop = new GameObject("UIShopRoot", typeof(UIPanel));
			Dialog(shop, "dialog_shop", typeof(UILinearListView), "list_category", "list_item", typeof(UIImageButton),
				"Button_quickStart", "Button_close", typeof(UILabel), "Button_quickStart/Label",
				"subdialog_R_golden/Label_coin_RGolden_value", "subdialog_R_blue/Label_coin_RBlue_value",
				"subdialog_G/Label_coin_G_value", typeof(UICheckbox), "Checkbox_male", "Checkbox_female",
				"Checkbox_player", "Checkbox_baby", typeof(BoxCollider), "Button_close");
			shop.AddComponent<UIShopRoot>().StartOnce();
		}
		if (GameObject.Find("UIItemBagRoot") == null)
		{
			// The item bag's screen, its root the lists' clipping panel: the bag with its item and
			// category lists, money and its bag, shop and sale buttons, the renew prompt, a stack's
			// context menu (its name and entries), the use-count dialog, the gift choice and the sale
			// cart (its lists, titles, totals and buttons), with the controls they look up or bind.
			GameObject bag = new GameObject("UIItemBagRoot", typeof(UIPanel));
			Dialog(bag, "dialog_bag", typeof(UILinearListView), "list_room", "list_category", typeof(UILabel),
				"Label_coin_RGolden_value", "Label_coin_RBlue_value", "Label_coin_G_value", typeof(UIImageButton),
				"Button_babybag", "Button_adultbag", "Button_openBabyShop", "Button_openShop", "Button_sale");
			Dialog(bag, "dialog_sysmessage1");
			Dialog(bag, "dialog_itemoperation", typeof(UILabel), "Label_itemName", typeof(UILinearListView),
				"list_button");
			Dialog(bag, "dialog_useall", typeof(UIInput), "Input", typeof(UIButton), "Button_add", "Button_minus",
				typeof(UIImageButton), "Button_confirm");
			Dialog(bag, "dialog_choosablebag", typeof(UILinearListView), "list_choosableBag", typeof(UILabel),
				"Label_description", typeof(UISprite), "Sprite_arrow1", "Sprite_arrow2");
			Dialog(bag, "dialog_salecart", typeof(UILinearListView), "list_item", "list_category", typeof(UILabel),
				"Label_title", "Label_title1", "Label", "Label_coin_G_value", "Label_coin_RBlue_value",
				"Label_coin_RGolden_value", typeof(UISprite), "sprite_background", "Sprite_bar", "Sprite_left",
				"Sprite_right", "sprite_adorn01", "Button_sale/Background", typeof(UIImageButton), "Button_cancel",
				"button_return", "Button_sale", "Button_confirm", typeof(BoxCollider), "Button_sale");
			bag.AddComponent<UIItemBagRoot>().StartOnce();
		}
		if (GameObject.Find("UIUpdateInfoRoot") == null)
		{
			// The update notice's screen, on which the hall's activities routine shows the
			// announcement: its dialog with the text (a rich text, which lays its lines out with its
			// label template's font, blank), the close button, the title and the title's background,
			// bound to its controller.
			ListItems.UIControllerProvider.GetUpdateInfo();
			GameObject info = new GameObject("UIUpdateInfoRoot");
			GameObject dialog = Dialog(info, "dialog_updateinfo", typeof(UIRichText), "Label_content",
				typeof(UIImageButton), "Button_close", typeof(UILabel), "Label_titleAnnoucement", typeof(UISprite),
				"Sprite (common_button_a26_pressed)");
			UIRichText text = dialog.transform.Find("Label_content").GetComponent<UIRichText>();
			text.LabelTemplate = Put(info, "LabelTemplate", typeof(UILabel));
			text.LabelTemplate.GetComponent<UILabel>().font = Put(info, "Font", typeof(UIFont)).GetComponent<UIFont>();
			info.AddComponent<UIUpdateInfoRoot>().StartOnce();
		}
		if (GameObject.Find("UIActivityRoot") == null)
		{
			// The activity screen, which its controller opens (as the hall's activity button gets
			// it) and whose continuous login the hall's activities routine pops online once the
			// update notice closes, its root the award lists' clipping panel: the activity list,
			// with its row (the name, the icon, the claimable and the selected marks), and close
			// button, the start-server award's stage list and buttons, the detail (its text, award
			// list, claim buttons, the common one with its label, collider and background, and
			// finished mark, and the layouts' groups, the gift card's with its button and the
			// sign-in's with its days' list, whose day row holds the day's label and mark), the hidden
			// buy (its title, count, words and cost list, with its row: the cost, the balance left,
			// their money icons and its check box) and the resign dialog with the controls they
			// bind, and the continuous login: its cancel button and its days' list, with its day
			// row (the award cells, the day labels and the claim states). The lists with rows have
			// their own clipping panels.
			ListItems.UIControllerProvider.GetActivityMain();
			GameObject activity = new GameObject("UIActivityRoot", typeof(UIPanel));
			string entry = "list_activityName/item_activityName";
			Dialog(activity, "dialog_activity", typeof(ListItemPrefab), entry, typeof(UILinearListView),
				"list_activityName", typeof(UIPanel), "list_activityName", typeof(UIImageButton), "Button_close",
				typeof(UILabel), entry + "/Label_activityName", typeof(UISprite), entry + "/Sprite_icon",
				entry + "/Sprite_new", entry + "/Sprite_select");
			Dialog(activity, "dialog_startserveraward", typeof(UIDynamicListView), "listDynamic_award",
				typeof(UIImageButton), "Button_left", "Button_right");
			string detail = "ctrlgroup_activityDetailCommon", reward = detail + "/ctrlgroup_activityReward";
			string claim = reward + "/ctrlgroup_getreward", signDays = "ctrlgroup_dailyLogIn/list_day";
			Dialog(activity, "dialog_activitydetail", typeof(UICtrlGroup), detail, detail + "/ctrlgroup_activityDesc",
				reward, claim, "ctrlgroup_dailyLogIn", "ctrlgroup_giftCard", "ctrlgroup_invitationCode",
				"ctrlgroup_accumulate", "ctrlgroup_sceneAward", "ctrlgroup_upgradeAward", "ctrlgroup_rankingList",
				"ctrlgroup_divineTune", "ctrlgroup_serialRecharge", "ctrlgroup_mysteryshop", typeof(UILabel),
				detail + "/ctrlgroup_activityDesc/Label_detail", typeof(UILinearListView), reward + "/list_award",
				typeof(UIImageButton), claim + "/Button_getAward", claim + "/Button_goto",
				"ctrlgroup_giftCard/Button_getAward", typeof(BoxCollider), claim + "/Button_getAward",
				typeof(UISprite), claim + "/Sprite_finished", claim + "/Button_getAward/Background", typeof(UILabel),
				claim + "/Button_getAward/Label", typeof(ListItemPrefab), signDays + "/item_day",
				typeof(UILinearListView), signDays, typeof(UIPanel), signDays, typeof(UILabel),
				signDays + "/item_day/Label", typeof(UISprite), signDays + "/item_day/Sprite (common_sprite_a155)");
			string cost = "ctrlgroup_content/list_chooseCurrency", currency = cost + "/item_currencyType";
			Dialog(activity, "dialog_invisiblepurchase", typeof(UICtrlGroup), "ctrlgroup_content",
				"ctrlgroup_content/ctrlgroup_quickBuyItem", typeof(ListItemPrefab), currency, typeof(UILinearListView),
				cost, typeof(UIPanel), cost, typeof(UIImageButton), "ctrlgroup_content/Button_buy",
				"ctrlgroup_content/Button_cancel", "ctrlgroup_content/ctrlgroup_quickBuyItem/Button_add",
				"ctrlgroup_content/ctrlgroup_quickBuyItem/Button_minus", typeof(UILabel),
				"ctrlgroup_content/Button_buy/Label", "ctrlgroup_content/Label_title",
				"ctrlgroup_content/Label_content", "ctrlgroup_content/ctrlgroup_quickBuyItem/Label",
				currency + "/Label_currency", currency + "/Label_currencyNeed", typeof(UISprite),
				currency + "/Sprite_G", currency + "/Sprite_GNeed", typeof(UICheckbox), currency + "/Checkbox");
			Dialog(activity, "dialog_resign", typeof(UIImageButton), "Button_ok", "Button_add", "Button_minus",
				"Button_cancel");
			string days = "ctrlgroup_catalog/list_continuousLogin";
			GameObject login = Dialog(activity, "dialog_continuouslogin", typeof(UICtrlGroup), "ctrlgroup_catalog",
				typeof(UIImageButton), "ctrlgroup_catalog/Button_cancel", typeof(ListItemPrefab),
				days + "/item_continuousLogin", typeof(UILinearListView), days, typeof(UIPanel), days);
			// The lists' clipping ranges, which a row must fall in to be made.
			foreach (string list in new[] { "dialog_activity/list_activityName", "dialog_activitydetail/" + signDays,
				"dialog_invisiblepurchase/" + cost, "dialog_continuouslogin/" + days })
			{
				activity.transform.Find(list).GetComponent<UIPanel>().clipRange = new Vector4(0f, 0f, 100f, 100f);
			}
			GameObject day = login.transform.Find(days + "/item_continuousLogin").gameObject;
			foreach (string[] row in new[] { new[] { "award", "awardOne", "awardTwo", "awardThree", "awardFour" },
				new[] { "label", "Label_dayOne", "Label_dayTwo", "Label_dayThree", "Label_dayFour", "Label_dayFive",
				"Label_daySix", "Label_daySeven" }, new[] { "button", "Button_canGet", "can'tGet", "haveGot" } })
			{
				GameObject part = Put(day, row[0]);
				for (int i = 1; i < row.Length; i++)
				{
					Put(part, row[i]);
				}
			}
			activity.AddComponent<UIActivityRoot>().StartOnce();
		}
		if (GameObject.Find("UIClubRoot") == null)
		{
			// The club screen, which its controller opens (as the main menu's club entry gets it):
			// the club's main dialog (its buttons, the club's info, the club and member lists), the
			// create, rename, title, horn, contribute, award, used names, search and the two manage
			// dialogs, with the controls they bind.
			ListItems.UIControllerProvider.GetClubMain();
			GameObject club = new GameObject("UIClubRoot", typeof(UIPanel));
			Dialog(club, "dialog_association", typeof(UIImageButton), "Button_award", "Button_manage", "Button_create",
				"Button_search", "Button_sign", "Button_contribute", "ctrlgroup_associationInfo/Button_usedName",
				typeof(UICheckbox), "Checkbox_allAssociations", "Checkbox_myAssociation", typeof(BoxCollider),
				"Button_manage", "Button_create", "Button_sign", "Checkbox_myAssociation", typeof(UISprite),
				"Button_manage/Background", "Button_create/Background", "Button_sign/Background", typeof(UILabel),
				"Button_manage/Label", "Button_manage/applyNumber/Label_number", "Button_create/Label",
				"Button_sign/Label", "Button_sign/Label_signed", "Checkbox_myAssociation/Label",
				"ctrlgroup_associationInfo/Label_levelNumber", "ctrlgroup_associationInfo/Label_people",
				"ctrlgroup_associationInfo/Label_peopleMax", "ctrlgroup_associationInfo/Label_nameShort",
				"ctrlgroup_associationInfo/Label_name", "ctrlgroup_associationInfo/Label_president",
				"ctrlgroup_associationInfo/ctrlgroup_myInfo/Label_myContribute",
				"ctrlgroup_associationInfo/ctrlgroup_myInfo/Label_myPosition",
				"ctrlgroup_associationInfo/Progress_experience/Label_expNow",
				"ctrlgroup_associationInfo/Progress_experience/Label_expTotal", typeof(UICtrlGroup),
				"ctrlgroup_associationInfo", "ctrlgroup_associationList", "ctrlgroup_playerList",
				"ctrlgroup_associationInfo/ctrlgroup_myInfo", typeof(UISlider),
				"ctrlgroup_associationInfo/Progress_experience", typeof(UIInput), "ctrlgroup_associationInfo/Input",
				typeof(UITexture), "ctrlgroup_associationInfo/Texture_medal", typeof(UILinearListView),
				"ctrlgroup_playerList/list_playerList", "ctrlgroup_associationList/list_associationList");
			Dialog(club, "dialog_editposition", typeof(UIImageButton), "Button_confirm", typeof(UILinearListView),
				"list_editPosition");
			Dialog(club, "dialog_createassociation", typeof(UIImageButton), "button_cancel", "Button_confirm",
				"Button_modifyPosition", typeof(UIInput), "Input_name", "Input_shortName", typeof(UILabel), "Label1",
				"Label1_1", "Label2", "Label3", "Label4", "Label5", "Label6", "Label_levelRequirement",
				"Label_moneyCost", "Label_nameShort", "Label_positionName", "Label_title", typeof(UITexture),
				"Texture_medal", typeof(UISprite), "Sprite_moneyType");
			Dialog(club, "dialog_editname", typeof(UIImageButton), "Button_confirm", typeof(UIInput), "Input_name",
				"Input_shortName");
			Dialog(club, "dialog_hornrecruit", typeof(UIImageButton), "Button_send");
			Dialog(club, "dialog_searchassociation", typeof(UIInput), "Input");
			Dialog(club, "dialog_usednames", typeof(UILinearListView), "list_usedName");
			Dialog(club, "dialog_associationaward", typeof(UIImageButton), "Button_getAward", typeof(BoxCollider),
				"Button_getAward", typeof(UISprite), "Button_getAward/Background", typeof(UILabel),
				"Button_getAward/Label", "Label_iGotAward", "Label_awardLevel", "Label_associationGotAward",
				"Label_associationNoAward", "Label_nextTaskNumber", "Label_nextTaskTitle", "Label_associationLevel",
				"Label_presnetTaskNumber");
			Dialog(club, "dialog_contribute", typeof(UIImageButton), "Button_contribute", typeof(UIInput), "Input");
			Dialog(club, "dialog_manageapply", typeof(UILinearListView), "list_applyList");
			Dialog(club, "dialog_managebuttonlist", typeof(UILinearListView), "list_manageButton");
			club.AddComponent<UIClubRoot>().StartOnce();
		}
	}

	static GameObject Put(GameObject parent, string name, params System.Type[] components)
	{
		GameObject child = new GameObject(name, components);
		child.transform.parent = parent.transform;
		return child;
	}

	/// <summary>
	/// A dialog as its screen's prefab holds it, blank, under the screen's root: the controls it
	/// binds, each a path under the dialog ("group/child"), of the kind named before it.
	/// </summary>
	public static GameObject Dialog(GameObject root, string name, params object[] controls)
	{
		MBDialog dialog = Put(root, name, typeof(MBDialog)).GetComponent<MBDialog>();
		dialog.Name = name;
		// What a screen's prefab sets: its mutex slots, none here.
		dialog.Mutex = new MBDialog.MutexSlot[0];
		System.Type kind = null;
		foreach (object control in controls)
		{
			if (control is System.Type)
			{
				kind = (System.Type)control;
				continue;
			}
			Transform parent = dialog.transform;
			foreach (string part in ((string)control).Split('/'))
			{
				Transform child = parent.Find(part);
				parent = child != null ? child : Put(parent.gameObject, part).transform;
			}
			parent.gameObject.AddComponent(kind);
		}
		return dialog.gameObject;
	}
}
