/*
 * Drives the player's own profile dialog. It looks up its widgets once after init, fills them from
 * a SocialPlayerState plus the local player's level, experience, name and photo, and writes edits
 * back both to that cached state and through CoupleManager setters. The age, blood type, city and
 * constellation pick-lists all go through UIPersonalInfoRoot.Instance.Montify, whose callback
 * updates the label, the manager and the state together. A marriage-ring button is shown, hidden
 * or rewired by ring status, leading to a keep/abandon prompt or a ring package dialog. Two
 * smaller classes follow: a photo-source picker that reports its choice through a callback, and a
 * singleton holder of room audio clips.
 */
using UnityEngine;
using System;
using LANRAREL;
using Metadata;

/// <summary>
/// Due to name inaccuracy this is UIPersonalInfoSelf, for owner himself.
/// </summary>
public class UIPersonalInfoSelf : MBDlgBase {
	/// <summary>
	/// Names (with their three padding spaces) of this length or longer scroll in
	/// _UpdateBabyNameLabel; shorter ones are shown whole.
	/// </summary>
	private const int BABY_NAMES_MAX_LENGTH = 10;

	/// <summary>
	/// Bit flags tested against state.Gender and combinable; for example 1|4 = 5 hides city and
	/// constellation while age stays visible.
	/// </summary>
	private const int HIDE_ADDRESS = 1;
	private const int HIDE_AGE = 2;
	private const int HIDE_CONSTELLATION = 4;

	// -------------
	// Dialog Meta Data
	public const string DialogName = "dialog_personalInfo";

	// -------------
	// Private UI controls

	private UIImageButton		Button_addVIP;
	/// <summary>
	/// Each of these buttons carries child labels for one profile field; clicking one opens a
	/// selection list or a popup set up in _RegisterEvent.
	/// </summary>
	private UIImageButton		Button_age;
	private UIImageButton		Button_album;
	private UIImageButton		Button_bloodType;
	private UIImageButton		Button_city;
	private UIImageButton		Button_constellation;
	private UIImageButton		Button_lover;

	/// <summary>
	/// Parent of Texture_headImage; clicking it asks PhotoCache for the face photo again.
	/// </summary>
	private UIButton		Button;
	/// <summary>
	/// Used mainly to reach Foreground and the two experience labels; the visible fill comes from
	/// Foreground.fillAmount set in SetInfo.
	/// </summary>
	private UISlider		Progress_experience;
	private UISprite		Foreground;
	private UILabel			Label_expNow;
	private UILabel			Label_expTotal;

	/// <summary>
	/// SetInfo makes only one of the two name labels active, chosen by CurrentGender().
	/// </summary>
	private UILabel			Label_levelNumber;
	private UILabel			Label_nameFemale;
	private UILabel			Label_namemale;

	private UIImageButton		Button_editName;
	/// <summary>
	/// Its visibility is switched from outside through UpdateFormerNameButton.
	/// </summary>
	private UIImageButton		Button_usedNames;

	/// <summary>
	/// Signature input; submitting it goes straight to CoupleManager.SetSignature.
	/// </summary>
	private UIInput			Input;
	private UITexture		Texture_headImage;

	/// <summary>
	/// VIP sprite whose sprite name is built from state.Score in SetInfo.
	/// </summary>
	private UISprite		spritevip;
	
	/// <summary>
	/// These widgets sit under Go_babyInfo; RefreshBabyState shows either the names label or the
	/// none label together with the breed button.
	/// </summary>
	private UIImageButton		Button_babyBreed;
	private GameObject			Go_babyInfo;
	private UILabel				Label_babyNone;
	private UILabel				Label_babyNames;
	/// <summary>
	/// Name text with three leading spaces, scrolled by _UpdateBabyNameLabel; while it is null the
	/// label is left alone.
	/// </summary>
	private string				_babyNames;
	/// <summary>
	/// Start offset last written to the label; -1 matches no real offset, so the next scroll frame
	/// rewrites the text.
	/// </summary>
	private int					_babyNamesAnimationIndex;
	/// <summary>
	/// Fractional scroll position in characters, advanced 4 per second and wrapped at the name
	/// length.
	/// </summary>
	private float				_babyNamesAnimationCounter;

	/// <summary>
	/// Text tables for labels and pick-lists; the byte and sbyte values kept in state index into
	/// them.
	/// </summary>
	private PersonalInfoString _config = Config.Item<PersonalInfoString>();
	
	/// <summary>
	/// Demo character taken in OnShowDialog and rotated by touch in Update; cleared in
	/// OnHideDialog.
	/// </summary>
	private Gameplay.CharacterPresenter _demoPlayer;
	/// <summary>
	/// State last passed to SetInfo; pick-list callbacks change it so the next open preselects the
	/// new value.
	/// </summary>
	private ListItems.SocialPlayerState state;

	// PUBLIC
	public void onButtonBabyInfoClick(UnityEngine.GameObject go)
    {
		// This handler is bound to the whole Go_babyInfo block; without a baby it raises the guide
		// event instead of requesting the list.
		var mgr = DanceGame.BabyManager.Instance ();
		if (!mgr.HasBaby) {
		    	Gameplay.PlayerGuideManager.Instance().TryTriggerEvent("OpenBabyInfo");
			return;
		}
        UnityEngine.Debug.Log("~~~~~~~~~~~babyMgr.curRoleId>>>>"+mgr.CurRoleId);
		// Requests the baby list for the manager's current role; SetInfo sends the same request
		// with an extra argument of 2.
		DanceGame.RequestSender.SendBabyListGet(mgr.CurRoleId);
    }

	public void OnButtonBreedClick(GameObject go)
    {
		// When the guide consumes the "OpenBabyInfo" event, the breed prompt is not shown.
		var flag = Gameplay.PlayerGuideManager.Instance().TryTriggerEvent("OpenBabyInfo");
		if (flag)
			return;

		var mgr = DanceGame.BabyManager.Instance ();
		string showText = string.Empty;

		// With a baby the price comes from item2ID and breed_start_hint2, otherwise from itemID
		// and breed_start_hint1; each hint is formatted with the price of one item and its money
		// text.
		if (mgr.HasBaby) {
			ShopItem item = Shop.FindItemInShop (DanceGame.BabyManager.BabyConfig2.coupleBreedItem.item2ID);
			if (item != null) {
				var money = item.ComputeMoney(1);
				showText = string.Format(DanceGame.BabyManager.BabyConfig2.coupleBBStrings.breed_start_hint2, money.Price, money.GetText());
			}
		} else
		{
			ShopItem item = Shop.FindItemInShop(DanceGame.BabyManager.BabyConfig2.coupleBreedItem.itemID);
			if(item != null)
			{
			    var money = item.ComputeMoney(1);
			    showText = string.Format(DanceGame.BabyManager.BabyConfig2.coupleBBStrings.breed_start_hint1, money.Price, money.GetText());
			}
		}

		// Confirming the popup starts breeding through _OnClick_BreedStart.
		var userdata = ListItems.SysMessageController.Popup(showText, ListItems.PopupMessage.MessageBoxStyle.Confirm);
		userdata.OnOk+= _OnClick_BreedStart;
    }

	// privatle
	static void _OnClick_BreedStart(ListItems.MessageContext userdata) 
	{
		// Static, so it needs no dialog instance; the message context is ignored and only the
		// breed request is sent.
		DanceGame.BabyRequests.StartBreed();
	}

	/// <summary>
	/// The parameter shadows the field of the same name; SetBabyNames copies it into the field.
	/// Names show only with a baby, the none label and breed button only without.
	/// </summary>
	public void RefreshBabyState(bool hasBaby, string _babyNames)
	{
		NGUITools.SetActive (Label_babyNone.gameObject, !hasBaby);
		NGUITools.SetActive (Label_babyNames.gameObject, hasBaby);
		NGUITools.SetActive (Button_babyBreed.gameObject, !hasBaby);
		if (hasBaby) {
			SetBabyNames(_babyNames);
		}
	}

	public void SetBabyNames(String name){
		if (Label_babyNames != null) {
			// The leading spaces give a gap each time the scrolling text starts over.
			_babyNames = "   " + name;
			_babyNamesAnimationCounter = 0f;
			_babyNamesAnimationIndex = -1;
		}
	}
	void _UpdateBabyNameLabel(){
		// Runs every frame from Update.
		if (Label_babyNames != null && _babyNames != null) {
			// The length counts the three padding spaces, so a 7-character name (10 in total)
			// already scrolls.
			if (_babyNames.Length < BABY_NAMES_MAX_LENGTH) {
				Label_babyNames.text = _babyNames;
			}else{
				// Moves 4 characters per second and wraps by the full length; with length 12, a
				// counter of 11.9 plus 0.2 becomes 12.1 and wraps to 0.1, giving index 0.
				_babyNamesAnimationCounter += 4f * Time.deltaTime;
				if (_babyNamesAnimationCounter >= _babyNames.Length) {
					_babyNamesAnimationCounter -= _babyNames.Length;
				}
				var index = (int)Mathf.Floor(_babyNamesAnimationCounter);
				// The label is rewritten only when the whole-character offset changes.
				if (_babyNamesAnimationIndex != index) {
					_babyNamesAnimationIndex = index;
					// Shows a window of at most 10 characters that shrinks near the end; with
					// length 12 and index 8 it shows 4 characters.
					var length = Mathf.Min(_babyNames.Length - index, BABY_NAMES_MAX_LENGTH);
					Label_babyNames.text = _babyNames.Substring(index, length);
				} 
			}
		}
	}

	//保留 内环 升级 颁发
	public void ExternalCall2KeepRingLevel()
	{
		// Opens the keep-ring prompt without a click source.
		OnKeepRingLevel(null);
	}
	/// <summary>
	/// Opens the sibling dialog "dialog_retatintHint" modally and binds its three buttons: adorn
	/// sends RingKeep, upgrade sends RingAbandon, return only closes; each one closes the prompt.
	/// The personal info root is then hidden.
	/// </summary>
	private void OnKeepRingLevel(GameObject go)
	{
		//Hide the parent
		GameObject targetOBJ = transform.parent.Find("dialog_retatintHint").gameObject;
		targetOBJ.GetComponent<MBDlgBase>().DoModal();
		// GetInstance() is checked for null before the cast.
		if(null != Gameplay.LocalPlayer.GetInstance())
		{
		    Gameplay.LocalPlayer.GetInstance().ShapeFlags(2);
		}
		GameObject btn = targetOBJ.transform.Find("content/subdialog_button/button_adorn").gameObject;
		// onClick is assigned with =, so opening the prompt again replaces these handlers instead
		// of stacking them.
		UIEventListener.Get(btn).onClick = (GameObject g)=>
		{
			LANRAREL.RingKeep cmd = new LANRAREL.RingKeep();
			Gameplay.ProtocolSender.SendCommand(cmd);
			targetOBJ.GetComponent<MBDlgBase>().Show(false);
		};
		btn = targetOBJ.transform.Find("content/subdialog_button/button_upgrade").gameObject;
		UIEventListener.Get(btn).onClick = (GameObject g)=>
		{
			LANRAREL.RingAbandon cmd = new LANRAREL.RingAbandon();
			Gameplay.ProtocolSender.SendCommand(cmd);
			targetOBJ.GetComponent<MBDlgBase>().Show(false);
		};
		btn = targetOBJ.transform.Find("content/subdialog_button/button_return").gameObject;
		UIEventListener.Get(btn).onClick = (GameObject g)=>
		{
			targetOBJ.GetComponent<MBDlgBase>().Show(false);
		};

		if(null != UIPersonalInfoRoot.Instance)
		{
			UIPersonalInfoRoot.Instance.Hide();
		}
	}
	
	/// <summary>
	/// Opens "dialog_ringpackage" modally, fills the ring container, adds MBRootMarryRingUpdate to
	/// its content child on first use, refreshes that list, then hides the personal info root.
	/// </summary>
	private void OnRingLevelUp(GameObject go)
	{
		//Hide the parent
		GameObject targetOBJ = transform.parent.Find("dialog_ringpackage").gameObject;
		targetOBJ.GetComponent<MBDlgBase>().DoModal();
		MBRootMarryRingUpdate.FillInRingContainer();
		if(null == targetOBJ.transform.Find("content").gameObject.GetComponent<MBRootMarryRingUpdate>())
		{
			targetOBJ.transform.Find("content").gameObject.AddComponent<MBRootMarryRingUpdate>();
		}
		targetOBJ.transform.Find("content").gameObject.GetComponent<MBRootMarryRingUpdate>().ReFreshRingListUI();
		if(null != UIPersonalInfoRoot.Instance)
		{
			UIPersonalInfoRoot.Instance.Hide();
		}
	}

	// PROTECTED
	protected override void OnPostInit()
	{
		// Widgets must be looked up before handlers are registered, because _RegisterEvent
		// dereferences them.
		_InitUIComponent();
		_RegisterEvent();

		if (Button_addVIP != null) {
			NGUITools.SetActive (Button_addVIP.gameObject, Gameplay.LocalPlayer.IsVipSystemOpen ());
		}

		// The baby widgets start hidden until RefreshBabyState reports the real state.
		if (null != Go_babyInfo) {
			NGUITools.SetActive(Button_babyBreed.gameObject, false);
			NGUITools.SetActive (Label_babyNone.gameObject, false);
			NGUITools.SetActive (Label_babyNames.gameObject, false);
		}
	}

	/// <summary>
	/// Resets the lover button to the alone text, hides the gender sprite and disables the button
	/// and its listed children. If LoverId() is nonzero, the name lookup callback shows the name,
	/// picks sprite a05 for male and a06 otherwise, and enables them again.
	/// </summary>
	public void OnLoverChanged()
    {
		Button_lover.transform.Find("Label_loverName").GetComponent<UILabel>().text = _config.textAlone;
		NGUITools.SetActive(Button_lover.transform.Find("Sprite (common_checkbox_a05_background)").gameObject, false);

		Button_lover.isEnabled = false;
		ActivityControllers.UIHelper.SetChildWidgetsEnabled(Button_lover.gameObject, Button_lover.isEnabled,
		                  		new string[] { "Background_lover", "Label_loverTitle", "Label_loverName" });

		if (Gameplay.LocalPlayer.GetInstance().LoverId() != 0)
        {
			ActivityControllers.PlayerQueries.GetNameById(Gameplay.LocalPlayer.GetInstance().LoverId(), (long id, string name, Metadata.Gender gender) => {
				NGUITools.SetActive(Button_lover.transform.Find("Sprite (common_checkbox_a05_background)").gameObject, true);
				Button_lover.transform.Find("Label_loverName").GetComponent<UILabel>().text = name;
				Button_lover.transform.Find("Sprite (common_checkbox_a05_background)").GetComponent<UISprite>().spriteName = 
					(gender == Gender.Male ? "common_checkbox_a05_background" : "common_checkbox_a06_background");

				Button_lover.isEnabled = true;
				ActivityControllers.UIHelper.SetChildWidgetsEnabled(Button_lover.gameObject, Button_lover.isEnabled, 
				                  new string[] { "Background_lover", "Label_loverTitle", "Label_loverName" });
			});
		}
	}
	public void SetInfo(ListItems.SocialPlayerState state)
    {

		// Experience() is a running total, so the thresholds of all lower levels are subtracted;
		// with thresholds [100, 200, 300], level 3 and a total of 350, this gives 350-100-200 = 50
		// of 300, a fill of about 0.167.
		var levelupExps = Config.Item<PlayerConfig>().UpgradeExperiences;

		long currExp = Gameplay.LocalPlayer.GetInstance().Experience();
		for (int i = 0; i < Gameplay.LocalPlayer.GetInstance().DisplayLevel() - 1; ++i) {
			currExp -= levelupExps[i];
		}
		int levelMaxExp = Config.Item<PlayerConfig>().UpgradeExperiences[Gameplay.LocalPlayer.GetInstance().DisplayLevel() - 1];
		
		// The float cast prevents integer division, so the fill lands between 0 and 1.
		Foreground.fillAmount = currExp / (float)levelMaxExp;
		Label_expNow.text = currExp.ToString();
		Label_expTotal.text = levelMaxExp.ToString();
		
		// Defaults are loaded if either photo is missing, so the head image below has a texture.
		if (ActivityControllers.PhotoCache.Instance.boyPhotoTexture==null || ActivityControllers.PhotoCache.Instance.girlTexture == null) {
			ActivityControllers.PhotoCache.Instance.LoadDefaultPhotos();
		}
		Label_levelNumber.text = Gameplay.LocalPlayer.GetInstance().DisplayLevel().ToString();	

		// Gender 0 selects the male label and boy photo; any other value selects the female ones.
		if (Gameplay.LocalPlayer.GetInstance().CurrentGender() == 0x00)
        {
			Label_namemale.text = Gameplay.LocalPlayer.GetInstance().DisplayName();
			NGUITools.SetActive(Label_nameFemale.gameObject, false);
			NGUITools.SetActive(Label_namemale.gameObject, true);
			Texture_headImage.mainTexture = ActivityControllers.PhotoCache.Instance.boyPhotoTexture;
		}
        else
        {
			Label_nameFemale.text = Gameplay.LocalPlayer.GetInstance().DisplayName();
			NGUITools.SetActive(Label_nameFemale.gameObject, true);
			NGUITools.SetActive(Label_namemale.gameObject, false);
			Texture_headImage.mainTexture = ActivityControllers.PhotoCache.Instance.girlTexture;
		}

		Texture_headImage.color = Color.white;
		
		// A Score of 3 gives the sprite name "common_vip_sprite_a3".
		spritevip.spriteName = "common_vip_sprite_a" + state.Score;
		
		// A null or empty status shows the default signature text.
		Input.text = string.IsNullOrEmpty(state.Status) ? _config.textDefaultSignature : state.Status;
		// In this dialog state.Gender holds the hide bits, Flags the age index, Region the blood
		// type index, Signature the city text, Tier the constellation index and Draws the photo
		// count.
		Button_age.transform.Find("Label").GetComponent<UILabel>().text = (state.Gender & HIDE_AGE) != 0 ? _config.textSecret : _config.itemsAge[state.Flags];
		Button_bloodType.transform.Find("Label_bloodType").GetComponent<UILabel>().text = _config.itemsBloodType[state.Region];
		Button_city.transform.Find("Label_cityName").GetComponent<UILabel>().text = (state.Gender & HIDE_ADDRESS) != 0 ? _config.textSecret : state.Signature;
		Button_constellation.transform.Find("Label_constellation").GetComponent<UILabel>().text = (state.Gender & HIDE_CONSTELLATION) != 0 ? _config.textSecret : _config.itemsConstellation[state.Tier];
        Button_album.transform.Find("Label_photoNumber").GetComponent<UILabel>().text = "[" + state.Draws + "]";

		// Stored so the pick-list handlers read and update this same object.
		this.state = state;

		OnLoverChanged();
		// Points CoupleManager at state.RoleId and requests that role's baby list with an extra
		// argument of 2.
		ActivityControllers.CoupleManager.Instance().SetRoleId(state.RoleId);
		DanceGame.RequestSender.SendBabyListGet(state.RoleId, 2);

		// Requests the face photo with arguments true, false; the head button sends false, false.
		ActivityControllers.PhotoCache.Instance.QueryFacePhoto(Game.Instance.CurServerId, Gameplay.LocalPlayer.GetInstance().GetId(), true, false);
	}

	/// <summary>
	/// Updates whichever name label SetInfo made active, using the same gender test.
	/// </summary>
	public void UpdateNameStr(string newName)
	{
		if(Gameplay.LocalPlayer.GetInstance().CurrentGender() == 0x00)
		{
			Label_namemale.text = newName;
		}
		else
		{
			Label_nameFemale.text = newName;
		}
	}

	/// <summary>
	/// A null texture falls back by state.Server: 0 gives the boy photo, other values the girl
	/// photo, so state must have been set by SetInfo first. MarkAsChanged makes the widget redraw.
	/// </summary>
	public void SetHeadImage(Texture texture)
    {
        Texture_headImage.alpha = 1f;
        Texture_headImage.mainTexture = texture ?? (state.Server == 0 ? ActivityControllers.PhotoCache.Instance.boyPhotoTexture : ActivityControllers.PhotoCache.Instance.girlTexture);
        Texture_headImage.MarkAsChanged();
	}

	// PRIVATE
	private void _InitUIComponent()
    {
		// Widgets are found by child name, so each name has to exist in the dialog's hierarchy.
		Progress_experience = GetDlgItem<UISlider>("Progress_experience");
		Progress_experience.sliderValue = 1.0f;
		Foreground = ExtendedTransform.GetChildComponent<UISprite>(Progress_experience, "Foreground");
		Label_expNow = ExtendedTransform.GetChildComponent<UILabel>(Progress_experience, "Label_expNow");
		Label_expTotal = ExtendedTransform.GetChildComponent<UILabel>(Progress_experience, "Label_expTotal");

		Button_addVIP = GetDlgItem<UIImageButton>("Button_addVIP");
		Button_age = GetDlgItem<UIImageButton>("Button_age");
		Button_album = GetDlgItem<UIImageButton>("Button_album");
		Button_bloodType = GetDlgItem<UIImageButton>("Button_bloodType");
		Button_city = GetDlgItem<UIImageButton>("Button_city");
		Button_constellation = GetDlgItem<UIImageButton>("Button_constellation");
		Button_lover = GetDlgItem<UIImageButton>("Button_lover");

		Button = GetDlgItem<UIButton>("Button");
		Button_editName = GetDlgItem<UIImageButton>("Button_editName");
		Button_usedNames = GetDlgItem<UIImageButton>("Button_usedNames");
		Label_levelNumber = GetDlgItem<UILabel>("Label_levelNumber");
		Label_nameFemale = GetDlgItem<UILabel>("Label_nameFemale");
		Label_namemale = GetDlgItem<UILabel>("Label_namemale");
		Input = GetDlgItem<UIInput>("Input");
		// The head texture is found as a child of Button, not through GetDlgItem.
		Texture_headImage = Button.transform.Find("Texture_headImage").GetComponent<UITexture>();

		// the VIP sprite.
		spritevip = GetDlgItem<UISprite>("Sprite (common_sprite_a70)");

		// The VIP sprite is shown only when IsVipSystemOpen() is true, which matches the Add VIP button in
		// OnPostInit.
		NGUITools.SetActive(spritevip.gameObject, Gameplay.LocalPlayer.IsVipSystemOpen());

		// The baby widgets are children of the Button_baby object.
		Go_babyInfo = GetDlgItem<UIImageButton> ("Button_baby").gameObject;
		Button_babyBreed = Go_babyInfo.transform.Find ("Button_inoculation").GetComponent<UIImageButton> ();
		Label_babyNone = Go_babyInfo.transform.Find ("Label_nobaby").GetComponent<UILabel> ();
		Label_babyNames = Go_babyInfo.transform.Find ("Label_inoculation").GetComponent<UILabel> ();
	}
	private void _RegisterEvent()
    {
		// Handlers are added with +=, so running this method twice would fire each of them twice.
		UIEventListener.Get(Button.gameObject).onClick += 
			(GameObject g) => {
				ActivityControllers.PhotoCache.Instance.QueryFacePhoto(Game.Instance.CurServerId, Gameplay.LocalPlayer.GetInstance().GetId(), false, false);
			};

		UIEventListener.Get(Button_addVIP.gameObject).onClick += 
			(GameObject g) => {
			UIControllerManager.GetUIController<ListItems.VipController>("UIVIPController").SetVipVisible(true);
			};

		UIEventListener.Get(Button_age.gameObject).onClick += 
			(GameObject g) => {
				// Montify receives the title, current index, options and a callback with the
				// chosen index and text; the callback updates the label, the manager and
				// state.Flags.
				UIPersonalInfoRoot.Instance.Montify(Button_age.transform.Find("Label_ageTitle").GetComponent<UILabel>().text, state.Flags, _config.itemsAge, (i, item) => {
					Button_age.transform.Find("Label").GetComponent<UILabel>().text = item;
					ActivityControllers.CoupleManager.Instance().SetAge(i);
					state.Flags = (byte)i;
				});
			};

		UIEventListener.Get(Button_album.gameObject).onClick += 
			(GameObject g) => {
				ListItems.SysMessageController.Popup(Metadata.Config.Item<CommonString>().develop_hint);
			};

		UIEventListener.Get(Button_bloodType.gameObject).onClick += 
			(GameObject g) => {
				UIPersonalInfoRoot.Instance.Montify(Button_bloodType.transform.Find("Label_bloodTypeTitle").GetComponent<UILabel>().text, state.Region, _config.itemsBloodType, (i, item) => {
					Button_bloodType.transform.Find("Label_bloodType").GetComponent<UILabel>().text = item;
					ActivityControllers.CoupleManager.Instance().SetBloodType((sbyte)i);
					state.Region = (sbyte)i;
				});
			};

		UIEventListener.Get(Button_city.gameObject).onClick += 
			(GameObject g) => {
				// The city list has two entries: index 0 is the city text, 1 is secret; the
				// current index comes from the HIDE_ADDRESS bit.
				UIPersonalInfoRoot.Instance.Montify(Button_city.transform.Find("Label_cityTitle").GetComponent<UILabel>().text, (state.Gender & HIDE_ADDRESS) != 0 ? 1 : 0, new string[] { _config.textCity, _config.textSecret }, (i, item) => {
					bool val2 = (i == 1);
					Button_city.transform.Find("Label_cityName").GetComponent<UILabel>().text = (val2) ? _config.textSecret : state.Signature;

					// The manager is called only when the choice differs from the stored bit; it
					// gets all three hide flags, and the XOR flips just the address bit. For
					// example, Gender 4 and choosing secret send (true, false, true) and leave
					// Gender at 5.
					if (val2 != ((state.Gender & HIDE_ADDRESS) != 0) ) {
						ActivityControllers.CoupleManager.Instance().SetHideFlags(val2, (state.Gender & HIDE_AGE) != 0, (state.Gender & HIDE_CONSTELLATION) != 0);
						state.Gender ^= HIDE_ADDRESS;
					}
				});
			};

		UIEventListener.Get(Button_constellation.gameObject).onClick += 
			(GameObject g) => {
				UIPersonalInfoRoot.Instance.Montify(Button_constellation.transform.Find("Label_constellationTitle").GetComponent<UILabel>().text, state.Tier, _config.itemsConstellation, (i, item) => {
					Button_constellation.transform.Find("Label_constellation").GetComponent<UILabel>().text = item;
					ActivityControllers.CoupleManager.Instance().SetConstellation(i);
					state.Tier = (sbyte)i;
				});
			};

		UIEventListener.Get(Button_lover.gameObject).onClick += onButtonLoverClick;

		UIEventListener.Get(Button_editName.gameObject).onClick += 
			(GameObject g) => {
                ActivityControllers.CoupleManager.Instance().EditName();
			};

		UIEventListener.Get(Button_usedNames.gameObject).onClick +=
			(GameObject g) => {
                ActivityControllers.CoupleManager.Instance().ShowFormerNames();
			};

		// The method group is bound to the CoupleManager instance present at registration time.
		Input.onSubmit += ActivityControllers.CoupleManager.Instance().SetSignature;

		//for inoculation.
		UIEventListener.Get (Go_babyInfo).onClick += onButtonBabyInfoClick;
		UIEventListener.Get (Button_babyBreed.gameObject).onClick += OnButtonBreedClick;
	}

	/// <summary>
	/// With a lover, asks UICoupleController to RequestMarry with the player's own id and true;
	/// otherwise a popup shows textNoLover.
	/// </summary>
	public void onButtonLoverClick(GameObject go)
    {
		if (Gameplay.LocalPlayer.GetInstance().LoverId() != 0) {
			long key = Gameplay.LocalPlayer.GetInstance().GetId();
			UIControllerManager.GetUIController<ActivityControllers.CoupleInfoController>("UICoupleController").RequestMarry(key, true);
		}
		else {
			ListItems.SysMessageController.Popup(_config.textNoLover);
		}
	}


	public void TakePhoto(DanceGame.PhotoSource mode)
    {
		// Passes the photo source straight to the system API.
		ApiManager.SystemApi.TakePhoto(mode);
	}

	public void RingStateRefresh()
	{
		if(null != Gameplay.LocalPlayer.GetInstance())
		{
		    // ShapeFlags() is cast to RingStatus, TitleRank() supplies activeRingLevel and
		    // CurrentRank() supplies ringLevel for UpdateRingInfo.
		    this.UpdateRingInfo((Gameplay.RingStatus)((Gameplay.Player)Gameplay.LocalPlayer.GetInstance()).ShapeFlags(), ((Gameplay.Player)Gameplay.LocalPlayer.GetInstance()).TitleRank(), ((Gameplay.Player)Gameplay.LocalPlayer.GetInstance()).CurrentRank());
		}
	}

	// OVERRIDED MBDlgBase
	protected override void OnShowDialog()
	{
		DanceGame.RequestSender.SendOpenInterface(2);
		
		// Takes a demo character for the player's gender, switches focus to the dialog, then
		// leaves the demo baby, in this order.
		_demoPlayer = Gameplay.DemoBabyManager.GetDemoBabyForRoleCreate(Gameplay.LocalPlayer.GetInstance().CurrentGender(), null);
		FocusHelper.ForceSetFocusType(FocusHelper.FocusType2.Dialog);
		Gameplay.DemoBabyManager.ExitDemoBaby();
        ActivityControllers.CoupleManager.CoupleInfo ctx = ActivityControllers.CoupleManager.Instance().mainInfo;
        // Without mainInfo, neither the ring button nor the role info is refreshed.
        if (ctx == null) {
            return;
        }

		RingStateRefresh();

		ActivityControllers.CoupleManager.Instance().LoadRoleInfo(Gameplay.LocalPlayer.GetInstance().GetId());
	}

	public void UpdateFormerNameButton(bool isActive)
	{
		NGUITools.SetActive(Button_usedNames.gameObject, isActive);
	}

	//更新ring的级数
	public void OnRingLevelChanged(int ringLevel)
	{
		// A missing ring button stops the method. Otherwise it sets the level label and refreshes
		// the ring package list, returning early when MBRootMarryRingUpdate is absent instead of
		// adding it as OnRingLevelUp does.
		UnityEngine.Transform parent = transform.Find("content/subdialog_personalInfo/Button_ring");
		if(null == parent)
		{
			return;
		}
		UILabel labelLev = parent.Find("Label_ringLevelnumber").GetComponent<UILabel>();
		labelLev.text = ringLevel.ToString();
		
		UnityEngine.GameObject parentObj = transform.parent.Find("dialog_ringpackage").gameObject;
		if(null != parentObj)
		{
			MBRootMarryRingUpdate.FillInRingContainer();
			if(null == parentObj.transform.Find("content").gameObject.GetComponent<MBRootMarryRingUpdate>())
			{
				return;
			}
			parentObj.transform.Find("content").gameObject.GetComponent<MBRootMarryRingUpdate>().ReFreshRingListUI();
		}
	}

	/// <summary>
	/// Returns early without the ring button. None and Divorced hide it at level 0, or show only
	/// the level number with clicks cleared when the level is positive. Relegation binds the keep
	/// prompt and shows the relegation label. TimedUpgrade binds the ring package and hides the
	/// relegation label. Other statuses change nothing here.
	/// </summary>
	public void UpdateRingInfo(Gameplay.RingStatus ringStatus, short activeRingLevel, short ringLevel)
    {
		UnityEngine.Transform parent = transform.Find("content/subdialog_personalInfo/Button_ring");
		if(null == parent)
		{
			return;
		}
		switch(ringStatus)
		{
		case Gameplay.RingStatus.None://未拥有求婚戒指
		case Gameplay.RingStatus.Divorced://已解除婚姻关系
			//未结婚时婚戒隐藏
			if(ringLevel == 0)
			{
				NGUITools.SetActive(parent.gameObject, false);
				UIEventListener.Get(parent.gameObject).onClick=null;
			}
			else if(0 < ringLevel)
			{
				NGUITools.SetActive(parent.gameObject, true);
				UIEventListener.Get(parent.gameObject).onClick=null;
				
				NGUITools.SetActive(parent.Find("Label_ringRelegation").gameObject, false);
				NGUITools.SetActive(parent.Find("Label_ringUpgrade").gameObject, false);
				NGUITools.SetActive(parent.Find("Label_ringLevelnumber").gameObject, true);
				parent.Find("Label_ringLevelnumber").gameObject.GetComponent<UILabel>().text = ringLevel.ToString();
			}
			
			break;
		case Gameplay.RingStatus.Relegation://已拥有戒指且有等级提升条件
			NGUITools.SetActive(parent.gameObject, true);
			UIEventListener.Get(parent.gameObject).onClick=OnKeepRingLevel;
			
			NGUITools.SetActive(parent.Find("Label_ringUpgrade").gameObject, false);
			NGUITools.SetActive(parent.Find("Label_ringRelegation").gameObject, true);
			UILabel lab = parent.Find("Label_ringLevelnumber").GetComponent<UILabel>();
			lab.text = ringLevel.ToString();
			
			break;
		case Gameplay.RingStatus.TimedUpgrade://限时戒指升级
			NGUITools.SetActive(parent.gameObject, true);
			UIEventListener.Get(parent.gameObject).onClick=OnRingLevelUp;
			
			NGUITools.SetActive(parent.Find("Label_ringRelegation").gameObject, false);
			UILabel lab2 = parent.Find("Label_ringLevelnumber").GetComponent<UILabel>();
			lab2.text = ringLevel.ToString();
			break;
		}

		//ring active icon.
		if (activeRingLevel > 0) {
			// activeRingLevel is 1-based, so 2 reads element 1 of ringpics_level; its template's
			// boy_icon_name is loaded into the "Texture" child. Values of 0 or below leave the
			// icon as it is.
			var ranklevel = Config.Item<Metadata.MarryConfig>().ringpics_level[activeRingLevel - 1];
			var rankTpl = Template.GetValue(ranklevel) as IvtrItemTemplate;
			if (rankTpl != null) {
				App.Layout.TextureLoader o = new App.Layout.TextureLoader(rankTpl.boy_icon_name);
				o.ApplyWhenReady(parent.Find("Texture").GetComponent<UITexture>(),()=>{return true;});
			}
		}
	}

	protected override void OnHideDialog()
	{
		// While babyUI.Name() returns true the method returns early, keeping the demo state and
		// dialog focus.
		ActivityControllers.BabyInfoController babyUI = UIControllerManager.GetUIController<ActivityControllers.BabyInfoController>("UIBabyInfoController");
		if (babyUI != null && babyUI.Name()) {
			return;
		}

		// Otherwise the demo player is placed at the local player's position and rotation and
		// focus goes back to the world.
		Vector3 position = Gameplay.LocalPlayer.GetInstance().GetPosition();
		Quaternion rotation = ((Gameplay.SceneNode)Gameplay.LocalPlayer.GetInstance()).GetRotation();
		_demoPlayer = null;
		Gameplay.DemoBabyManager.EnterDemoPlayer(position, rotation);
		FocusHelper.ForceSetFocusType(FocusHelper.FocusType2.World);
	}

	private void Update()
    {
		// Touch rotation applies only while the model exists and is active in the hierarchy; the
		// baby label is updated every frame.
		if (_demoPlayer != null) {
			if (_demoPlayer.ModelObject() != null && _demoPlayer.ModelObject().activeInHierarchy) {
				_demoPlayer.HandleTouchRotation(0.1f, 0.1f, 0.4f, 0.8f);
			}
		}
		_UpdateBabyNameLabel ();
	}
}

/// <summary>
/// select photo from camera or local album
/// 
/// </summary>

public class UISelectUploadMethod : MBDlgBase
{
	// -------------
	// Dialog Meta Data
	public const string DialogName = "dialog_selectUploadMethod";
	private UIImageButton 						Button_takeAPhoto;
	private UIImageButton 						Button_selectLocal;
	private UIImageButton 						Button_cancel;
    /// <summary>
    /// Receives Camera, Album, or null on cancel; ShowDialog has to set it before any button is
    /// pressed.
    /// </summary>
    private Action<DanceGame.PhotoSource?> callback;

	protected override void OnPostInit()
	{
		_InitUIComponent();
		_RegisterEvent();
	}

	/// <summary>
	/// Stores the callback and opens modally; a second call replaces the earlier callback.
	/// </summary>
	public void ShowDialog(Action<DanceGame.PhotoSource?> callback) {
		this.callback = callback;
		DoModal();
	}

	private void _InitUIComponent()
	{
		// The buttons are looked up through the MBDlgBase found on this same object.
		MBDlgBase thisDLG = GetComponent<MBDlgBase>();
		if(null != thisDLG)
		{
			Button_selectLocal = thisDLG.GetDlgItem<UIImageButton>("Button_selectLocal");
			Button_cancel = thisDLG.GetDlgItem<UIImageButton>("Button_cancel");
			Button_takeAPhoto = thisDLG.GetDlgItem<UIImageButton>("Button_takeAPhoto");
		}
	}
	private void _RegisterEvent()
	{
		// Each button invokes the callback first and then closes the dialog.
		UIEventListener.Get(Button_takeAPhoto.gameObject).onClick += 
		(GameObject g) => {
			callback(DanceGame.PhotoSource.Camera);
            Show(false);
		};

		UIEventListener.Get(Button_selectLocal.gameObject).onClick += 
		(GameObject g) => {
            callback(DanceGame.PhotoSource.Album);
            Show(false);
		};

		UIEventListener.Get(Button_cancel.gameObject).onClick += 
		(GameObject g) => {
            callback(null);
            Show(false);
		};
	}
}


/// <summary>
/// Singleton holder of room sound clips: Awake publishes the instance through Instance and
/// OnDestroy clears it.
/// </summary>
public class MBPlayRoomAudioClips : MonoBehaviour
{
	// PROPERTIES
	public static MBPlayRoomAudioClips Instance { get; private set; }
	
	// PUBLIC
	public AudioClip				EnterPlayRoom;
	/// <summary>
	/// Public AudioClip fields for Unity to serialize; other code reads them through Instance.
	/// </summary>
	public AudioClip				ShowTime;
	public AudioClip				DanceEnd;
	public AudioClip				Complete;
	public AudioClip				BeautyCountdown;
	public AudioClip				TouchLogo;
	public AudioClip				ExplosionSucc;
	public AudioClip				ExplosionFail;
	public AudioClip				BeautyWin;
	public AudioClip				ShowMusicInfo;

	// CALLBACKS
	private void Awake()
	{
		Instance = this;
	}
	private void OnDestroy()
	{
		// Clearing Instance keeps it from referring to a destroyed object.
		Instance = null;
	}
}
