/*
 * Shows another player's profile dialog. SetInfo fills the labels from a SocialPlayerState and
 * stores it in state. It then sends requests for couple, baby, photo, position and player info,
 * and the answers come back through callbacks and through the public Refresh, On and Set methods,
 * which read state to decide what to show. The player info reply builds the 3D preview that Update
 * rotates each frame; Update also scrolls long baby names. OnPostInit looks up every widget and
 * wires the clicks, and OnHideDialog drops the preview and puts the local player's demo back at
 * its current pose.
 */
using System;
using DanceGame;
using ActivityControllers;
using ListItems;
using Gameplay;
using App.Layout;
using LANRAREL;
using LANRAREL.Rpcdata;
using Metadata;
using UnityEngine;

public class UIPersonalInfoOther : MBDlgBase
{
	public UIPersonalInfoOther()
	{
	}

	/// <summary>
	/// Runs every frame. Touch rotation applies only once the preview and its model exist, which is
	/// after the player info reply in SetInfo and until OnHideDialog clears it; the baby name
	/// marquee advances on every call.
	/// </summary>
	private void Update()
	{
		if (this._demoPlayer != null && this._demoPlayer.ModelObject() != null)
		{
			this._demoPlayer.HandleTouchRotation(0.1f, 0.1f, 0.4f, 0.8f);
		}
		this._UpdateBabyNameLabel();
	}

	/// <summary>
	/// A null texture falls back to a default picture chosen by state.Server: 0 gives
	/// boyPhotoTexture and any other value gives girlTexture, as in SetInfo. Alpha is set to 1 and
	/// MarkAsChanged makes the widget redraw with the new texture.
	/// </summary>
	public void SetHeadImage(Texture texture)
	{
		this.Texture_headImage.alpha = 1f;
		this.Texture_headImage.mainTexture = texture ?? ((this.state.Server != 0) ? PhotoCache.Instance.girlTexture : PhotoCache.Instance.boyPhotoTexture);
		this.Texture_headImage.MarkAsChanged();
	}

	/// <summary>
	/// Looks up widgets by their names in the dialog prefab. Every widget field of this class is
	/// assigned here, so the other methods depend on this having run.
	/// </summary>
	private void _InitUIComponent()
	{
		this.Button_interaction = base.GetDlgItem<UIImageButton>("Button_interaction");
		this.Button_album = base.GetDlgItem<UIImageButton>("Button_album");
		this.Button_lover = base.GetDlgItem<UIImageButton>("Button_lover");
		this.Button_usedNames = base.GetDlgItem<UIImageButton>("Button_usedNames");
		this.Label_age = base.GetDlgItem<UILabel>("Label_age");
		this.Label_cityName = base.GetDlgItem<UILabel>("Label_cityName");
		this.Label_constellation = base.GetDlgItem<UILabel>("Label_constellation");
		this.Label_levelNumber = base.GetDlgItem<UILabel>("Label_levelNumber");
		this.Label_mood = base.GetDlgItem<UILabel>("Label_mood");
		this.Label_nameFemale = base.GetDlgItem<UILabel>("Label_nameFemale");
		this.Label_namemale = base.GetDlgItem<UILabel>("Label_namemale");
		this.Label_severName = base.GetDlgItem<UILabel>("Label_severName");
		this.Label_status = base.GetDlgItem<UILabel>("Label_status");
		// The label's text as authored is kept as the format string before SetInfo clears the
		// label, so later string.Format calls still have their placeholders.
		this.status_format = this.Label_status.text;
		this.Button = base.GetDlgItem<UIButton>("Button");
		this.Texture_headImage = this.Button.transform.Find("Texture_headImage").GetComponent<UITexture>();
		this.spritevip = base.GetDlgItem<UISprite>("Sprite (common_sprite_a70)");
		// The VIP sprite is shown only when the VIP system is open; SetInfo sets its sprite name
		// in either case.
		NGUITools.SetActive(this.spritevip.gameObject, LocalPlayer.IsVipSystemOpen());
		this.Button_babyInfo = base.GetDlgItem<UIImageButton>("Button_baby");
		// The breed button and both baby labels are children of the baby button, so they are found
		// relative to it.
		this.Button_babyBreed = this.Button_babyInfo.GetChildComponent<UIImageButton>("Button_inoculation");
		this.Label_babyNone = this.Button_babyInfo.GetChildComponent<UILabel>("Label_nobaby");
		this.Label_babyNames = this.Button_babyInfo.GetChildComponent<UILabel>("Label_inoculation");
	}

	/// <summary>
	/// Handlers read this.state when clicked, not when registered, so they act on the player most
	/// recently passed to SetInfo.
	/// </summary>
	private void _RegisterEvent()
	{
		// Clicking the head image queries this role's photo again, with the third argument false
		// where SetInfo passes true.
		UIEventListener.Get(this.Button.gameObject).onClick += delegate(GameObject g)
		{
			PhotoCache.Instance.QueryFacePhoto(Game.Instance.CurServerId, this.state.RoleId, false, false);
		};
		UIEventListener.Get(this.Button_interaction.gameObject).onClick += delegate(GameObject g)
		{
			// state.Server is passed to the menu cast to Gender.
			UIControllerManager.GetUIController<PlayerMenuController>("UIPlayerMenuController").ShowPlayerMenu(this.state.RoleId, (Gender)this.state.Server, this.state.Name);
		};
		UIEventListener.Get(this.Button_album.gameObject).onClick += delegate(GameObject g)
		{
		};
		UIEventListener.Get(this.Button_lover.gameObject).onClick += delegate(GameObject g)
		{
			UIControllerManager.GetUIController<CoupleInfoController>("UICoupleController").RequestMarry(this.state.RoleId, true);
		};
		UIEventListener.Get(this.Button_usedNames.gameObject).onClick += delegate(GameObject g)
		{
			CoupleManager.Instance().OpenFormerNameDialog();
		};
	}

	protected override void OnShowDialog()
	{
		FocusHelper.ForceSetFocusType(FocusHelper.FocusType2.Ui);
		DemoBabyManager.ExitDemoBaby();
	}

	/// <summary>
	/// The local player's position and rotation are read first, so the demo player can be
	/// re-entered at that pose after the preview reference is dropped.
	/// </summary>
	protected override void OnHideDialog()
	{
		Vector3 position = LocalPlayer.GetInstance().GetPosition();
		Quaternion rotation = (LocalPlayer.GetInstance() as SceneNode).GetRotation();
		this._demoPlayer = null;
		// Listeners, if any, receive a CoupleInfo holding an empty PlayerBriefInfo when the dialog
		// closes.
		if (CoupleManager.Instance().OnCoupleInfoChanged != null)
		{
			CoupleManager.Instance().OnCoupleInfoChanged(new CoupleManager.CoupleInfo
			{
				BriefInfo = new global::LANRAREL.Rpcdata.PlayerBriefInfo()
			});
		}
		DemoBabyManager.EnterDemoPlayer(position, rotation);
		FocusHelper.ForceSetFocusType(FocusHelper.FocusType2.Normal);
	}

	public void OnCurRoleIdChanged()
	{
		BabyManager.Instance().CurrentRoleId = LocalPlayer.GetInstance().GetId();
	}

	/// <summary>
	/// Switches between the no-baby label with the breed button and the names label. Names are
	/// passed on only when hasBaby is true, so otherwise _babyNames keeps its old value and the
	/// marquee keeps writing it into the now hidden label.
	/// </summary>
	public void RefreshBabyState(bool hasBaby, string _babyNames)
	{
		NGUITools.SetActive(this.Label_babyNone.gameObject, !hasBaby);
		NGUITools.SetActive(this.Label_babyNames.gameObject, hasBaby);
		NGUITools.SetActive(this.Button_babyBreed.gameObject, !hasBaby);
		UIHelper.SetSpriteChildEnabled(this.Button_babyInfo.gameObject, hasBaby, "Background_lover");
		if (hasBaby)
		{
			this.SetBabyNames(_babyNames);
		}
	}

	/// <summary>
	/// The three leading spaces are shown at the start of each marquee cycle. Resetting the index
	/// to -1 makes the next _UpdateBabyNameLabel call rewrite the label even when the new window
	/// starts at the same index.
	/// </summary>
	public void SetBabyNames(string name)
	{
		if (this.Label_babyNames != null)
		{
			this._babyNames = "   " + name;
			this._babyNamesAnimationCounter = 0f;
			this._babyNamesAnimationIndex = -1;
		}
	}

	/// <summary>
	/// A string shorter than BABY_NAMES_MAX_LENGTH (10, counting the three leading spaces) is
	/// written whole on every call. A longer one scrolls at four characters per second, and the
	/// counter wraps back by the string's length.
	/// </summary>
	private void _UpdateBabyNameLabel()
	{
		if (this.Label_babyNames != null && this._babyNames != null)
		{
			if (this._babyNames.Length < 10)
			{
				this.Label_babyNames.text = this._babyNames;
			}
			else
			{
				this._babyNamesAnimationCounter += 4f * Time.deltaTime;
				if (this._babyNamesAnimationCounter >= this._babyNames.Length)
				{
					this._babyNamesAnimationCounter -= this._babyNames.Length;
				}
				// Example: a 12-character name gives a 15-character string. At counter 7.3 the
				// index is 7 and the window is Min(15 - 7, 10) = 8 characters, so the tail shows
				// without padding until the counter wraps. The label is rewritten only when the
				// whole-number index changes.
				int num = (int)Mathf.Floor(this._babyNamesAnimationCounter);
				if (this._babyNamesAnimationIndex != num)
				{
					this._babyNamesAnimationIndex = num;
					int length = Mathf.Min(this._babyNames.Length - num, 10);
					this.Label_babyNames.text = this._babyNames.Substring(num, length);
				}
			}
		}
	}

	/// <summary>
	/// Widgets must be looked up before events are registered, because the handlers are attached to
	/// those widgets. The baby widgets start hidden until RefreshBabyState is called.
	/// </summary>
	protected override void OnPostInit()
	{
		this._InitUIComponent();
		this._RegisterEvent();
		if (null != this.Button_babyInfo)
		{
			UIHelper.SetSpriteChildEnabled(this.Button_babyInfo.gameObject, false, "Background_lover");
			NGUITools.SetActive(this.Button_babyBreed.gameObject, false);
			NGUITools.SetActive(this.Label_babyNone.gameObject, false);
			NGUITools.SetActive(this.Label_babyNames.gameObject, false);
		}
		else
		{
			UnityEngine.Debug.Log("~~~~~~~~~~~~~~~~~~null Button_babyInfo~~~~");
		}
	}

	/// <summary>
	/// A ring level of 0 hides the ring button, and a negative level leaves it untouched. For a
	/// positive level the number is shown, the upgrade and relegation labels are hidden, and the
	/// icon template comes from ringpics_level at index level - 1, so level 3 reads entry 2. The
	/// icon loads only if that id resolves to an IvtrItemTemplate, and boy_icon_name is used
	/// whatever the gender.
	/// </summary>
	public void OnRingChanged(global::LANRAREL.Rpcdata.PlayerBriefInfo playerBrifInfo)
	{
		short active_ring_level = playerBrifInfo.active_ring_level;
		Transform transform = base.transform.Find("Button_ring");
		if (active_ring_level == 0)
		{
			NGUITools.SetActive(transform.gameObject, false);
		}
		else if (0 < active_ring_level)
		{
			transform.Find("Label_ringLevelnumber").GetComponent<UILabel>().text = active_ring_level.ToString();
			NGUITools.SetActive(transform.Find("Label_ringUpgrade").gameObject, false);
			NGUITools.SetActive(transform.Find("Label_ringRelegation").gameObject, false);
			int templateId = Metadata.Config.Item<MarryConfig>().ringpics_level[active_ring_level - 1];
			IvtrItemTemplate ivtrItemTemplate = Template.GetValue(templateId) as IvtrItemTemplate;
			if (ivtrItemTemplate != null)
			{
				TextureLoader textureLoader = new TextureLoader(ivtrItemTemplate.boy_icon_name);
				UITexture component = transform.Find("Texture").GetComponent<UITexture>();
				textureLoader.ApplyWhenReady(component, () => true);
			}
		}
	}

	/// <summary>
	/// Looks for the displayed role in CurrentCouple. If PartnerA is that role the partner is
	/// PartnerB; otherwise, if PartnerB is that role, it is PartnerA. dle stays 0 when neither
	/// matches or the other partner is null, which shows the alone text and disables the button.
	/// </summary>
	public void OnLoverChanged()
	{
		long dle = 0L;
		string text = null;
		Gender gender = Gender.Both;
		if (CoupleManager.Instance().CurrentCouple.PartnerA != null && CoupleManager.Instance().CurrentCouple.PartnerA.RoleId == this.state.RoleId)
		{
			if (CoupleManager.Instance().CurrentCouple.PartnerB != null)
			{
				dle = CoupleManager.Instance().CurrentCouple.PartnerB.RoleId;
				text = CoupleManager.Instance().CurrentCouple.PartnerB.Name;
				gender = CoupleManager.Instance().CurrentCouple.PartnerB.Gender;
			}
		}
		else if (CoupleManager.Instance().CurrentCouple.PartnerB != null && CoupleManager.Instance().CurrentCouple.PartnerB.RoleId == this.state.RoleId && CoupleManager.Instance().CurrentCouple.PartnerA != null)
		{
			dle = CoupleManager.Instance().CurrentCouple.PartnerA.RoleId;
			text = CoupleManager.Instance().CurrentCouple.PartnerA.Name;
			gender = CoupleManager.Instance().CurrentCouple.PartnerA.Gender;
		}
		if (dle == 0L)
		{
			this.Button_lover.transform.Find("Label_loverName").GetComponent<UILabel>().text = _config.textAlone;
			NGUITools.SetActive(this.Button_lover.transform.Find("Sprite (common_checkbox_a05_background)").gameObject, false);
			this.Button_lover.isEnabled = false;
		}
		else
		{
			NGUITools.SetActive(this.Button_lover.transform.Find("Sprite (common_checkbox_a05_background)").gameObject, true);
			this.Button_lover.transform.Find("Label_loverName").GetComponent<UILabel>().text = text;
			// A Female partner gets the a05 background, any other gender the a06 one.
			this.Button_lover.transform.Find("Sprite (common_checkbox_a05_background)").GetComponent<UISprite>().spriteName = ((gender != Gender.Female) ? "common_checkbox_a06_background" : "common_checkbox_a05_background");
			this.Button_lover.isEnabled = true;
		}
		// The child widgets follow the enabled state set in whichever branch ran above.
		UIHelper.SetChildWidgetsEnabled(this.Button_lover.gameObject, this.Button_lover.isEnabled, new string[]
		{
			"Background_lover",
			"Label_loverTitle",
			"Label_loverName"
		});
	}

	public void SetPlayerPosition(GetPlayerPosition_Re msg)
	{
		this.Label_status.text = string.Format(this.status_format, msg.logic_roomid);
	}

	/// <summary>
	/// Default photos are loaded if either one is missing, because the head image below and
	/// SetHeadImage fall back to them.
	/// </summary>
	public void SetInfo(SocialPlayerState state)
	{
		if (PhotoCache.Instance.boyPhotoTexture == null || PhotoCache.Instance.girlTexture == null)
		{
			PhotoCache.Instance.LoadDefaultPhotos();
		}
		this.Label_levelNumber.text = state.Level.ToString();
		// state.Server chooses the name label and the default head image: 0 uses the male label
		// and boyPhotoTexture, any other value the female label and girlTexture.
		if (state.Server == 0)
		{
			this.Label_namemale.text = state.Name;
			NGUITools.SetActive(this.Label_nameFemale.gameObject, false);
			NGUITools.SetActive(this.Label_namemale.gameObject, true);
			this.Texture_headImage.mainTexture = PhotoCache.Instance.boyPhotoTexture;
		}
		else
		{
			this.Label_nameFemale.text = state.Name;
			NGUITools.SetActive(this.Label_nameFemale.gameObject, true);
			NGUITools.SetActive(this.Label_namemale.gameObject, false);
			this.Texture_headImage.mainTexture = PhotoCache.Instance.girlTexture;
		}
		this.Texture_headImage.color = Color.white;
		// Score becomes part of the sprite name; for example, 3 gives common_vip_sprite_a3.
		this.spritevip.spriteName = "common_vip_sprite_a" + state.Score;
		this.Label_mood.text = ((!string.IsNullOrEmpty(state.Status)) ? state.Status : _config.textDefaultSignature);
		// Bits of state.Gender decide which fields show textSecret: bit 2 for age, bit 1 for city
		// and bit 4 for constellation. Otherwise age and constellation index config arrays by
		// state.Flags and state.Tier. Example: Gender 5 hides city and constellation but shows
		// age.
		this.Label_age.text = (((state.Gender & 2) == 0) ? _config.itemsAge[state.Flags] : _config.textSecret);
		this.Label_cityName.text = (((state.Gender & 1) == 0) ? state.Signature : _config.textSecret);
		this.Label_constellation.text = (((state.Gender & 4) == 0) ? _config.itemsConstellation[state.Tier] : _config.textSecret);
		this.Label_severName.text = ServerList2.GetServerName(state.Rank);
		// The status is cleared here and filled only if the position reply has a non-zero roomid.
		// hall counts from 1, so hall 1 reads hallName[0].
		this.Label_status.text = string.Empty;
		FriendActionHelper.QueryPlayerPosition(state.RoleId, delegate(GetPlayerPosition_Re msg)
		{
			if (msg.roomid != 0)
			{
				this.Label_status.text = string.Format(this.status_format, _waithallstring.hallName[msg.hall - 1], msg.logic_roomid);
			}
		});
		this.Button_album.transform.Find("Label_photoNumber").GetComponent<UILabel>().text = "[" + state.Draws + "]";
		// state is stored before the requests below, so their replies, including OnLoverChanged in
		// the player info callback, are checked against this player.
		this.state = state;
		CoupleManager.Instance().RequestCoupleInfo(state.RoleId);
		RequestSender.SendBabyListGet(state.RoleId, 2);
		PhotoCache.Instance.QueryFacePhoto(Game.Instance.CurServerId, state.RoleId, true, false);
		QueryGetPlayerInfo_Re.Instance.GetData(state.RoleId, delegate(PlayerInfoEntry briefInfo)
		{
			// A playerinfo gender of 0 means Female here and any other value Male. The preview is
			// built from the equipment, and the preview for that gender is then set hidden.
			Gender gender = (briefInfo.Info.playerinfo.gender != 0) ? Gender.Male : Gender.Female;
			this._demoPlayer = DemoBabyManager.GetDemoBabyForRoleCreate(gender, briefInfo.Info.playerinfo.equipment);
			if (gender == Gender.Female)
			{
				DemoBabyManager.SetPreviewVisible(Gender.Female, false);
			}
			else
			{
				DemoBabyManager.SetPreviewVisible(Gender.Male, false);
			}
			// Lover and ring are refreshed only once player info arrives: OnLoverChanged reads
			// CurrentCouple as it is at that moment, and the ring level comes from this reply.
			this.OnLoverChanged();
			this.OnRingChanged(briefInfo.Info.playerinfo);
		});
		CoupleManager.Instance().RequestLoverInfo(state.RoleId);
	}

	private const int BABY_NAMES_MAX_LENGTH = 10;

	public const string DialogName = "dialog_personalInfoOthers";

	private static PersonalInfoString _config = Metadata.Config.Item<PersonalInfoString>();

	private static WaitHallString _waithallstring = Metadata.Config.Item<WaitHallString>();

	private UIImageButton Button_interaction;

	private UIImageButton Button_album;

	private UIImageButton Button_lover;

	private UIImageButton Button_usedNames;

	private UILabel Label_age;

	private UILabel Label_cityName;

	private UILabel Label_constellation;

	private UILabel Label_levelNumber;

	private UILabel Label_mood;

	private UILabel Label_nameFemale;

	private UILabel Label_namemale;

	private UILabel Label_severName;

	private UILabel Label_status;

	private string status_format;

	private UIButton Button;

	private UITexture Texture_headImage;

	private UISprite spritevip;

	private UIImageButton Button_babyBreed;

	private UIImageButton Button_babyInfo;

	private UILabel Label_babyNone;

	private UILabel Label_babyNames;

	private string _babyNames;

	private float _babyNamesAnimationCounter;

	private int _babyNamesAnimationIndex;

	private CharacterPresenter _demoPlayer;

	private SocialPlayerState state;
}
