/*
 * Builds the star arena screens: a chapter award list, a buff refill dialog, the root view that
 * owns and switches the arena dialogs, a gift bag content viewer and a list item mediator. The
 * three arena classes each look up the same StarArenaController under the name
 * "UIStarArenaController", read their text and lists from it and forward button clicks to it.
 * UIStarArenaRoot creates its child dialogs in OnPreInit, finds their widgets and hooks their
 * events in OnPostInit, then registers itself with the controller and fills its lists. Its public
 * Show and Update methods let other code switch screens and redraw. Arena rank rows arrive from
 * ArenaManager a page at a time and are drawn in UpdateRankUI; Update then asks PhotoCache for one
 * missing head photo at a time, and RefreshPhoto receives each one.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LANRAREL;
using DanceGame;
using Activities;
using ActivityControllers;
using ListItems;
using Gameplay;

/// <summary>
/// Modal dialog that shows the current star's name and its award entries, rebuilt from the
/// controller each time it opens.
/// </summary>
public class UIArenaShowAwardDlg:MBDlgBase
{
    private StarArenaController _controller;
    private UILabel _labelChapterName;
    private UIListView _listAward;
	
	public UIArenaShowAwardDlg()
	{
	}

    /// <summary>
    /// Widget lookups and the prefab binding must run before RefreshDisplay, which writes to the
    /// label and adds rows to the list through them.
    /// </summary>
    protected override void OnPostInit()
    {
        _labelChapterName = GetDlgItem<UILabel>("Label_levelName");
        _listAward = GetDlgItem<UIListView>("list_levelAward");
        _listAward.SetPrefabType<UIArenaShowAwardItem>("item_levelAward");
        _listAward.DefaultItemType = "item_levelAward";
        _controller = UIControllerManager.GetUIController<StarArenaController>("UIStarArenaController");
    }

    protected override void OnShowDialog()
    {
        RefreshDisplay();
    }

    /// <summary>
    /// Empties the list before adding rows, so reopening the dialog replaces the awards instead of
    /// appending to them. Each AwardItemData3 becomes one row of the "item_levelAward" prefab, in
    /// the order the controller returns them.
    /// </summary>
    public void RefreshDisplay()
    {
        _labelChapterName.text = _controller.GetStarName();

        AwardItemData3[] starAward = _controller.BuildAwardItems();
        _listAward.RemoveAll();
        for (int i = 0; i < starAward.Length; i++)
        {
            _listAward.AddItem(starAward[i]);
        }
    }
}

/// <summary>
/// Refill dialog for buff cars: shows how many are held, what a refill costs and the update hint,
/// and enables the refill button only while the count is below the maximum.
/// </summary>
public class UIBuffFillDlg : MBDlgBase
{
	private float counter = 1f;
	private bool pause = false;

    private UILabel _labelEnergyLeft;
    private UILabel _labelTime;
    private GameObject _goEnergyFull;
    private GameObject _golabelTimeLeftHint;
    private UISprite _spriteCashType;
    private UILabel _labelMoney;

    private StarArenaController _controller;

    protected override void OnPostInit()
    {
        _labelTime = GetDlgItem<UILabel>("Label_time");
        _golabelTimeLeftHint = GetDlgItem("Label_title1");
        _goEnergyFull = GetDlgItem("Label_full");
        // The price label and currency sprite sit under the refill button, so they are found
        // through that button rather than directly on the dialog.
        _labelMoney = GetDlgItem("Button_refill").GetComponentNull<UILabel>("Label_price");
        _labelEnergyLeft = GetDlgItem<UILabel>("Label_energyLeft");
        _spriteCashType = GetDlgItem("Button_refill").GetComponentNull<UISprite>("Sprite (common_shopBag_sprite_a74)");
        _controller = UIControllerManager.GetUIController<StarArenaController>("UIStarArenaController");

        _RegisterEvent();
    }

    protected override void OnShowDialog()
    {
        pause = false;
        RefreshDisplay();
    }

    /// <summary>
    /// Same work as reopening the dialog, but callable while it is already shown; the root calls it
    /// through RestartBuffCountDown.
    /// </summary>
    public void RefreshAndRestart()
    {
        RefreshDisplay();
        pause = false;
    }

    private void _RegisterEvent()
    {
		// A click asks the controller for one more buff car and then closes the dialog, whether or
		// not the controller exists. The dialog is redrawn the next time it opens.
		UIEventListener.Get(GetDlgItem("Button_refill")).onClick = (obj) => {
            if (_controller != null)
            {
                _controller.AddBuffCarItem();
            }
            Show(false);
        };
    }

    /// <summary>
    /// With no cars held, the label shows the base price. Otherwise it shows the next price times
    /// the number of missing cars. For example, a maximum of 5, a count of 2 and a next price of 10
    /// give 10 × (5 − 2) = 30. The currency icon follows whichever of the two price calls ran last.
    /// </summary>
    private void RefreshDisplay()
    {
        _labelEnergyLeft.text = "X" + _controller.GetBuffCarCount();

        Metadata.MoneyType moneyType;
        int cost;
        if (_controller.GetBuffCarCount() == 0)
        {
            _controller.GetBuffCarPrice(out cost, out moneyType);
            _labelMoney.text = cost.ToString();
        }
        else
        {
            _controller.GetNextBuffCarPrice(out cost, out moneyType);
            _labelMoney.text = (cost * (_controller.GetBuffCarMax() - _controller.GetBuffCarCount())).ToString();
        }

        UIHelper.SetMoneyIcon(moneyType, _spriteCashType);

        RefreshTime();

        // The time label and its hint show only below the maximum, and the "full" marker only at
        // or above it, so exactly one of the two states is visible.
        NGUITools.SetActive(_labelTime.gameObject, _controller.GetBuffCarCount() < _controller.GetBuffCarMax());
        NGUITools.SetActive(_goEnergyFull, _controller.GetBuffCarCount() >= _controller.GetBuffCarMax());
        NGUITools.SetActive(_golabelTimeLeftHint, _controller.GetBuffCarCount() < _controller.GetBuffCarMax());

        // Below the maximum the listed child widgets of the refill button are enabled; at the
        // maximum they are disabled.
        UIHelper.SetChildWidgetsEnabled(GetDlgItem("Button_refill"), (_controller.GetBuffCarCount() < _controller.GetBuffCarMax()), new string[] { "Background", "Label", "Label_price", "Sprite (common_shopBag_sprite_a74)" });

        if (_controller != null)
        {
            _controller.UpdateBuffInfo();
        }
    }

    private void RefreshTime()
    {
        _labelTime.text = _controller.GetBuffUpdateHint();
    }
	
	private void Update()
	{
		if(_controller != null && !pause)
		{
			counter = counter - Time.deltaTime;
			if(counter < 0f)
			{
				counter = 1f;
			}
		}
	}
}

/// <summary>
/// Root of the star arena UI. It owns the shared header dialog (dialog_common), the arena overview
/// with the nine star buttons and the rank list (dialog_starCraft), the per-star detail
/// (dialog_star), and the modal energy, buff, requirement and award dialogs.
/// </summary>
public class UIStarArenaRoot:MBRootBase
{
    private UnityEngine.GameObject _goBtnClose;
    private UnityEngine.GameObject _goBtnMultiplayer;
    private UnityEngine.GameObject _goBtnSinglePlayer;
	private UnityEngine.GameObject _goRank;
    /// <summary>
    /// One label per star button Button_star0..Button_star8; UpdateArenaChampion indexes it by
    /// ArenaId − 1.
    /// </summary>
    private UILabel[] _labelCampions = new UILabel[9];
    private UILabel _labelBuffCount;
    private UILabel _labelBuffCost;
    private UILabel _labelBuffBonus;
    private UILabel _labelTotalPercent;
    private UILabel _labelEnergyCount;
    private UILabel _labelMaxEnergyCount;
    private UILabel _labelTotalScore;
    private UILabel[] _labelEnergyNeeded;
    /// <summary>
    /// Matches the three requirement labels, which are filled from GetStarInfoText(0), (1) and (2).
    /// </summary>
    private UILabel[] _labelConditions = new UILabel[3] ;
    private UILabel _labelMyRank;
    private UILabel _labelMyUpAndDown;
    private UILabel _labelSpeedAdd;
    private UILabel _labelColorAdd;
    private UISprite _spriteUpAndDown;
    private UILabel _labelUpdateTime;
    private UIListView _listStarBig;
    private UIListView _listRank;
    private UIListView _listArenaRank;
    private UIPopupList _poplistSpeed;
    private UIPopupList _poplistColor;
    private UIPopupList _poplistDismiss;
    private MBDlgBase _dlgCommon;
    private MBDlgBase _dlgStarCraft;
    private MBDlgBase _dlgStar;
    private MBDlgBase _dlgCondition;
    private UIBuffFillDlg _dlgAddBuff;
    private UIEnergyFillDlg _dlgAddEnergy;
    private MBDlgBase _dlgStarAward;

    private StarArenaController _controller;
	/// <summary>
	/// Rank row last picked by the player, set through the Current property from row click
	/// handlers.
	/// </summary>
	private ListItemProxy current;
	/// <summary>
	/// Page size for arena rank requests after the first page.
	/// </summary>
	private const int count = 5;
	/// <summary>
	/// Highest rank index requested so far. The scroll handler compares the list length with it
	/// before asking for the next page.
	/// </summary>
	private int rangeend = 0;
	/// <summary>
	/// Cursor into the arena rank list for the photo loader in Update; it only moves forward until
	/// RefreshArenaRank resets it.
	/// </summary>
	private int getPhotoIndex = 0;
	/// <summary>
	/// True while one photo query is in flight. Update does nothing until RefreshPhoto clears it,
	/// so at most one query runs at a time.
	/// </summary>
	private bool getPhoto = false;

    /// <summary>
    /// Dialogs are created here so that they exist before OnPostInit looks up widgets inside them.
    /// </summary>
    protected override void OnPreInit()
    {
        _dlgCommon = CreateDialog<MBDlgBase>("dialog_common").GetComponent<MBDlgBase>();
        // The common dialog receives the back button message, which its EventBackButton handler
        // below treats the same as the close button.
        _dlgCommon.RecieveBackButtonMessage = true;

        _dlgStarCraft = CreateDialog<MBDlgBase>("dialog_starCraft").GetComponent<MBDlgBase>();

        _dlgStar = CreateDialog<MBDlgBase>("dialog_star").GetComponent<MBDlgBase>();

        _dlgAddEnergy = CreateDialog<UIEnergyFillDlg>("dialog_energyRefill").GetComponent<UIEnergyFillDlg>();
        _dlgAddBuff = CreateDialog<UIBuffFillDlg>("dialog_buffRefill").GetComponent<UIBuffFillDlg>();
        _dlgCondition = CreateDialog<MBDlgBase>("dialog_starRequirement").GetComponent<MBDlgBase>();
        _dlgStarAward = CreateDialog<UIArenaShowAwardDlg>("dialog_starAward").GetComponent<UIArenaShowAwardDlg>();
    }

    protected override void OnPostInit()
    {
        _labelTotalPercent = _dlgCommon.GetDlgItem<UILabel>("ctrlgroup_completion/Label_percent");
        _labelEnergyCount = _dlgCommon.GetDlgItem<UILabel>("ctrlgroup_HP/Label");
        _labelMaxEnergyCount = _dlgCommon.GetDlgItem<UILabel>("ctrlgroup_HP/Label_totalHp");
        _labelTotalScore = _dlgCommon.GetDlgItem<UILabel>("ctrlgroup_totalScore/Label_totalScore");
        _labelBuffCount = _dlgCommon.GetDlgItem<UILabel>("ctrlgroup_buff/Label_num");

        _listStarBig = _dlgStar.GetDlgItem<UIListView>("list_songs");
        _listStarBig.SetPrefabType<UIStarBigItem>("item_song");
        _listStarBig.DefaultItemType = "item_song";
        _listStarBig.Controller = this;

        _listRank = _dlgStar.GetDlgItem<UIListView>("list_levelRank");
        _listRank.SetPrefabType<UIStarRankItem>("item_levelRank");
        _listRank.DefaultItemType = "item_levelRank";

        _goBtnClose = _dlgCommon.GetDlgItem("Button_close");

        _goBtnMultiplayer = _dlgStar.GetDlgItem("Button_startMulti");
        _goBtnSinglePlayer = _dlgStar.GetDlgItem("Button_startSingle");

        // Both energy cost labels are looked up with GetComponentNull, which is why
        // UpdateCurrentStarInfo checks each entry for null before writing to it.
        _labelEnergyNeeded = new UILabel[]{_goBtnMultiplayer.transform.GetComponentNull<UILabel>("Label_engergyCost"),
            					_goBtnSinglePlayer.transform.GetComponentNull<UILabel>("Label_engergyCost")};

        for (int i = 0; i < _labelCampions.Length; i++)
        {
            _labelCampions[i] = _dlgStarCraft.GetDlgItem("Button_star" + i).transform.GetComponentNull<UILabel>("Label_firstname");
        }


        _listArenaRank = _dlgStarCraft.GetDlgItem<UIListView>("list_rank");
        _listArenaRank.DefaultItemType = "item_rankInfo";
        _listArenaRank.SetPrefabType<UIRankItem>("item_rankInfo");
        _listArenaRank.SetMediator<RankItemClickHandler>();

        _labelConditions[0] = _dlgCondition.GetDlgItem<UILabel>("Label_requirement1");
        _labelConditions[1] = _dlgCondition.GetDlgItem<UILabel>("Label_requirement2");
        _labelConditions[2] = _dlgCondition.GetDlgItem<UILabel>("Label_requirement3");

        _labelBuffCost = _dlgStar.GetDlgItem<UILabel>("AddBUFF/Label_cost");
        _labelBuffBonus = _dlgStar.GetDlgItem<UILabel>("BUFFPercent/Label_BUFFPercent");

        _poplistSpeed = _dlgStar.GetDlgItem<UIPopupList>("AddBUFF/Popup List_speed");
        _poplistColor = _dlgStar.GetDlgItem<UIPopupList>("AddBUFF/Popup List_color");
        _poplistDismiss = _dlgStar.GetDlgItem<UIPopupList>("AddBUFF/Popup List_miss");
        _labelSpeedAdd = _poplistSpeed.GetChildComponent<UILabel>("Label_add");
        _labelColorAdd = _poplistColor.GetChildComponent<UILabel>("Label_add");

        _goRank = _dlgStarCraft.gameObject.GetChildByName("rank");
        _labelMyRank = _dlgStarCraft.GetDlgItem<UILabel>("Label_myRankNum");
        _labelMyUpAndDown = _dlgStarCraft.GetDlgItem<UILabel>("Label_liftNum");
        _spriteUpAndDown = _dlgStarCraft.GetDlgItem<UISprite>("sprite_lift");
        _labelUpdateTime = _dlgStarCraft.GetDlgItem<UILabel>("Label_time");

        // The detail view starts with the multiplayer start button shown and the single player one
        // hidden.
        NGUITools.SetActive(_goBtnMultiplayer, true);
        NGUITools.SetActive(_goBtnSinglePlayer, false);

        _RegisterEvent();

        // The click handlers are hooked before the controller is fetched, but each one checks
        // _controller when it runs, not when it is hooked.
        _controller = UIControllerManager.GetUIController<StarArenaController>("UIStarArenaController");
        // Registers this root with the controller before the initial list fills below, which read
        // their data from the controller.
        _controller.SetArenaRoot(this);

        UpdateStarSetList();
        UpdateStarList();
        UpdateRankList();
        UpdateBuffPopLists();
    }

    private void _RegisterEvent()
    {

        _RegisterOnClickArenaEvent();

        // From the star detail view, in a wait room whose room kind is not Single, everything is
        // closed; anywhere else the player returns to the arena overview. From the arena overview
        // itself, the arena is closed.
        _dlgCommon.GetEventHandler("Button_close").onClick = (obj) =>
        {
            if (IsShowStar)
            {
                if (WorldBase.Current().WorldType() == Metadata.WorldType.WaitRoom && RoomState.GetInstance().GetRoomKind() != PlayerRole.Single)
                {
                    ShowAll(false);
                }
                else
                {
                    ShowArena(true);
                }
            }
            else if (IsShowArena)
            {
                ShowArena(false);
            }
        };

        // Mirrors the close button logic so the device back button steps back the same way, and
        // then returns true.
        _dlgCommon.EventBackButton = delegate(MBDlgBase dlg, object[] param)
        {
            if (IsShowStar)
            {
                if (WorldBase.Current().WorldType() == Metadata.WorldType.WaitRoom && RoomState.GetInstance().GetRoomKind() != PlayerRole.Single)
                {
                    ShowAll(false);
                }
                else
                {
                    ShowArena(true);
                }
            }
            else if (IsShowArena)
            {
                ShowArena(false);
            }
            return true;
        };

        _dlgStarCraft.EventDialogHide += delegate(MBDlgBase dlg)
        {
        };

        // Each time the arena overview opens, it requests the champion of every arena and restarts
        // the rank list from its first page.
        _dlgStarCraft.EventDialogShow = delegate(MBDlgBase g)
        {
            RequestSender.SendGetEachArenaChampion();

            RefreshArenaRank();
        };

        // The two start buttons differ only in the flag passed to ConfirmSelection: true for
        // multiplayer, false for single player.
        _dlgStar.GetEventHandler("Button_startMulti").onClick = (obj) =>
        {
            if (_controller != null)
            {
                _controller.ConfirmSelection(true);
            }
        };

        _dlgStar.GetEventHandler("Button_startSingle").onClick = (obj) =>
        {
            if (_controller != null)
            {
                _controller.ConfirmSelection(false);
            }
        };


        _dlgStar.GetEventHandler("Button_goTop").onClick = delegate(UnityEngine.GameObject go)
        {
            if (_controller != null)
            {
                _controller.RequestArenaRank(true);
            }
        };

        _dlgStar.GetEventHandler("Button_myRank").onClick = delegate(UnityEngine.GameObject go)
        {
            if (_controller != null)
            {
                _controller.RequestArenaRank(false);
            }
        };



        // Near the bottom of the list (above 90% scrolled) the next page of count (5) rows is
        // requested right after the last requested rank, once the rows of the previous page have
        // arrived. After RefreshArenaRank sets rangeend to
        // 4, the first page here asks for 5..9, then 10..14.
        _listArenaRank.VScrollBar.onChange += delegate(UIScrollBar sb)
        {
            if (sb.scrollValue > 0.9 && _listArenaRank.Length > rangeend)
            {
                ArenaManager.GetInstance().RequestTopTable(rangeend + 1, rangeend + count, 8);
                rangeend += count;
            }
        };

        _dlgCommon.GetEventHandler("ctrlgroup_HP/Button_addHP").onClick = (obj) =>
        {
            if (_controller != null)
            {
                _controller.OpenAddEnergy();
            }
        };

        _dlgCommon.GetEventHandler("ctrlgroup_buff/Button_addBuff").onClick = (obj) =>
        {
            if (_controller != null)
            {
                _controller.OpenAddBuff();
            }
        };

        // Opens the help text from StarCraftConfig in the update info view, but only when the
        // config exists and its help text is non-empty.
        _dlgStarCraft.GetEventHandler("sprite_explain").onClick = (go) =>
        {
            Metadata.StarCraftConfig starConfig = Metadata.Config.Item<Metadata.StarCraftConfig>();
            if (starConfig != null && !ExtendedString.IsNullOrEmpty(starConfig.help))
            { 
                InfoUpdateController infoController = UIControllerProvider.GetUpdateInfo();
                Game.StartCoroutine(infoController.ShowUpdateInfo(starConfig.help,false));
            } 
        }; 

        // All three popups share one handler, which tells them apart through UIPopupList.current.
        _poplistSpeed.onSelectionChange += OnSelectionChanged;
        _poplistColor.onSelectionChange += OnSelectionChanged;
        _poplistDismiss.onSelectionChange += OnSelectionChanged;
    }

    /// <summary>
    /// Loads head photos for arena rank rows one at a time while the arena overview is visible.
    /// Null rows are skipped. A non-title row that already has a texture advances the cursor. A row
    /// without a texture starts a query and sets getPhoto, which pauses the loop until RefreshPhoto
    /// stores the result.
    /// </summary>
    private void Update()
    {
        if (_dlgStarCraft != null && _listArenaRank != null && _dlgStarCraft != null && _dlgStarCraft.IsShow() && !getPhoto && getPhotoIndex < _listArenaRank.Length)
        {
            ListItemProxy proxy = _listArenaRank[getPhotoIndex];
            if (proxy == null)
            {
                ++getPhotoIndex;
            }
            else
            {
                RankItemData info = proxy.GetItemData() as RankItemData;
                if (info.Category != RankManager.RankTable.ArenaTitle)
                {
                    if (info.HeadTexture==null)
                    {
                        getPhoto = true;
                        // Partner rows are looked up on the server held in their Extra field;
                        // every other row uses the current server id.
                        if (info.Category != RankManager.RankTable.PartnerTitle)
                        {
                            PhotoCache.Instance.QueryFacePhoto(Game.Instance.CurServerId, info.PlayerId, true, false);
                        }
                        else
                        {
                            PhotoCache.Instance.QueryFacePhoto(info.Extra, info.PlayerId, true, false);
                        }
                    }
                    else
                    {
                        ++getPhotoIndex;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Finds the first non-title row whose PlayerId matches roleID and stores the texture on it.
    /// The row is redrawn at once only while the arena overview is visible. Matching a row also
    /// advances the photo cursor and clears the in-flight flag so Update can query the next one. If
    /// no row matches, neither field changes.
    /// </summary>
    public void RefreshPhoto(long roleID, Texture2D texture)
    {
        for (int i = 0; i < _listArenaRank.Length; ++i)
        {
            ListItemProxy proxy = _listArenaRank[i];
            if (proxy != null)
            {
                RankItemData info = proxy.GetItemData() as RankItemData;
                if (info != null && info.Category != RankManager.RankTable.ArenaTitle && info.PlayerId == roleID)
                {
                    info.HeadTexture = texture;
                    if (_dlgStarCraft.IsShow())
                    {
                        info.Refresh();
                    }
                    ++getPhotoIndex;
                    getPhoto = false;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Maps the picked card name to its id and bonus. The speed and color popups show the bonus
    /// beside them, for example "+15%", while the dismiss popup has no bonus label. If the current
    /// popup is none of the three, the type stays Normal and the controller is not told.
    /// </summary>
    public void OnSelectionChanged(string item)
    {
        int id = BuffManager.GetInstance().GetCardIdByName(item);
        int percent = BuffManager.GetInstance().GetCardBonus(id);
        Metadata.BuffSetTemplate.Type type = Metadata.BuffSetTemplate.Type.Normal;
        if (UIPopupList.current == _poplistSpeed)
        {
            type = Metadata.BuffSetTemplate.Type.Speed;
            _labelSpeedAdd.text = "+" + percent + "%";
        }
        else if (UIPopupList.current == _poplistColor)
        {
            type = Metadata.BuffSetTemplate.Type.Color;
            _labelColorAdd.text = "+" + percent + "%";
        }
        else if (UIPopupList.current == _poplistDismiss)
        {
            type = Metadata.BuffSetTemplate.Type.Dismiss;
        }

        if (_controller != null && type != Metadata.BuffSetTemplate.Type.Normal)
        {
            _controller.SelectBuff(id, type);
        }
    }

    /// <summary>
    /// Star buttons are numbered from 0 but star ids from 1, so Button_starN opens star N + 1.
    /// </summary>
    public void _RegisterOnClickArenaEvent()
    {


        _dlgStarCraft.GetEventHandler("Button_star0").onClick = delegate(UnityEngine.GameObject go)
        {
            if (_controller != null)
            {
                _controller.OpenStarDetail(1);
            }
        };

        _dlgStarCraft.GetEventHandler("Button_star1").onClick = delegate(UnityEngine.GameObject go)
        {
            if (_controller != null)
            {
                _controller.OpenStarDetail(2);
            }
        };

        _dlgStarCraft.GetEventHandler("Button_star2").onClick = delegate(UnityEngine.GameObject go)
        {
            if (_controller != null)
            {
                _controller.OpenStarDetail(3);
            }
        };

        _dlgStarCraft.GetEventHandler("Button_star3").onClick = delegate(UnityEngine.GameObject go)
        {
            if (_controller != null)
            {
                _controller.OpenStarDetail(4);
            }
        };

        _dlgStarCraft.GetEventHandler("Button_star4").onClick = delegate(UnityEngine.GameObject go)
        {
            if (_controller != null)
            {
                _controller.OpenStarDetail(5);
            }
        };

        _dlgStarCraft.GetEventHandler("Button_star5").onClick = delegate(UnityEngine.GameObject go)
        {
            if (_controller != null)
            {
                _controller.OpenStarDetail(6);
            }
        };

        _dlgStarCraft.GetEventHandler("Button_star6").onClick = delegate(UnityEngine.GameObject go)
        {
            if (_controller != null)
            {
                _controller.OpenStarDetail(7);
            }
        };

        _dlgStarCraft.GetEventHandler("Button_star7").onClick = delegate(UnityEngine.GameObject go)
        {
            if (_controller != null)
            {
                _controller.OpenStarDetail(8);
            }
        };

        _dlgStarCraft.GetEventHandler("Button_star8").onClick = delegate(UnityEngine.GameObject go)
        {
            if (_controller != null)
            {
                _controller.OpenStarDetail(9);
            }
        };
    }
	

    /// <summary>
    /// Only a change of row does anything. For arena title rows the stored id is mapped to a master
    /// role id first. Player info is then requested for any positive id unless the row is a partner
    /// title.
    /// </summary>
    public ListItemProxy Current {
        get {
            return current;
        }
        set {
            if (current != value) {
                current = value;
                RankItemData data = current.GetItemData() as RankItemData;
                long roleID;
                if (data.Category == RankManager.RankTable.ArenaTitle)
                {
                    roleID = PlayerIdMapper.GetInstance().GetMasterRoleId(data.PlayerId);
                }
                else
                {
                    roleID = data.PlayerId;
                }

                if (roleID > 0 && data.Category != RankManager.RankTable.PartnerTitle)
                {
                    QueryGetPlayerInfo_Re.Instance.GetData(roleID, delegate(PlayerInfoEntry info)
                    {
                        Debug.Log("After GetData");
                    });
                }
            }
        }
    }

    /// <summary>
    /// Restarts the rank list: clears the rows, requests ranks 0 to 4 (the first five) and sets
    /// rangeend to 4 so the scroll handler continues at 5. It also resets the photo loader so it
    /// starts again from the first row.
    /// </summary>
    private void RefreshArenaRank() 
    {
        _listArenaRank.RemoveAll();
        ArenaManager.GetInstance().RequestTopTable(0, 4, 8);
        rangeend = 4;
        getPhotoIndex = 0;
        getPhoto = false;
    }

    /// <summary>
    /// Whether to show arena UI and hide/show star UI if any
    /// </summary>
    public void ShowArena(bool show)
    {
        // Showing the arena hides the star detail first; hiding the arena leaves the star detail
        // as it is. Common and arena dialogs are toggled only when their state differs from the
        // one asked for.
        if (show)
        {
            _dlgStar.Show(!show);
        }

        if (show != _dlgCommon.IsShow())
        {
            _dlgCommon.Show(show);
        }

        if (show != _dlgStarCraft.IsShow())
        {
            _dlgStarCraft.Show(show);
        }


        UpdateCommonInfo();
        UpdateCurrentStarSetInfo();
    }

    /// <summary>
    /// Whether to show star UI and hide/show arena UI if any
    /// </summary>
    public void ShowStar(bool show)
    {
        // The counterpart of ShowArena for the star detail. Showing it hides the arena overview,
        // and it also redraws the star and buff selection views.
        if (show)
        {
            _dlgStarCraft.Show(!show);
        }

        if (show != _dlgCommon.IsShow())
        {
            _dlgCommon.Show(show);
        }

        if (show != _dlgStar.IsShow())
        {
            _dlgStar.Show(show);
        }

        UpdateCommonInfo();
        UpdateCurrentStarInfo();
        UpdateBuffSelectionInfo();
    }

    public void ShowAddEnergy()
    {
        _dlgAddEnergy.DoModal();
    }

    public void ShowAddBuff()
    {
        _dlgAddBuff.DoModal();
    }

    public void ShowAwardDlg()
    {
        
        _dlgStarAward.DoModal();
    }

    /// <summary>
    /// The requirement dialog's close button is activated after the dialog opens, so it is visible
    /// whenever the requirements are shown through here.
    /// </summary>
    public void ShowStarCondition()
    {
        _dlgCondition.DoModal();
        NGUITools.SetActive(_dlgCondition.GetDlgItem("Button_close"), true);
    }

    public bool IsShowArena
    {
        get
        {
            return _dlgStarCraft.IsShow();
        }
    }

    public bool IsShowStar
    {
        get
        {
            return _dlgStar.IsShow();
        }
    }

	public bool IsShowRank
	{
		get
		{
			return _goRank.activeSelf;
		}
	}

    /// <summary>
    /// Rebuilds the three popups from BuffManager's names grouped by buff type; names of any other
    /// type are left out. The selections are then synced with the current levels.
    /// </summary>
    public void UpdateBuffPopLists()
    {
        _poplistSpeed.items.Clear();
        _poplistColor.items.Clear();
        _poplistDismiss.items.Clear();

        foreach (KeyValuePair<Metadata.BuffSetTemplate.Type, List<string>> buff in BuffManager.GetInstance().GetCardNamesByType())
        {
            if (buff.Key == Metadata.BuffSetTemplate.Type.Speed)
            {
                _poplistSpeed.items.AddRange(buff.Value);
            }
            else if (buff.Key == Metadata.BuffSetTemplate.Type.Color)
            {
                _poplistColor.items.AddRange(buff.Value);
            }
            else if (buff.Key == Metadata.BuffSetTemplate.Type.Dismiss)
            {
                _poplistDismiss.items.AddRange(buff.Value);
            }
        }

        UpdateBuffSelectionInfo();
    }

    public void UpdateArenaList()
    {
    }

    /// <summary>
    /// Appends the rows of the latest top table reply after the existing rows, numbering them from
    /// rangestart + 1. A row's Change is its old rank minus its new rank, and 0 when it had no old
    /// rank. For example, a player now 1st who was 3rd gets 3 − 1 = 2.
    /// </summary>
    public void UpdateRankUI()
    {
        LANRAREL.TopTableGet_Re arenaData = ArenaManager.GetInstance().LastTopTableReply;
        Debug.Log("UpdateUI list_rank->" + _listArenaRank.Length + " Items->" + arenaData.rangestart + "-" + arenaData.rangeend + "-" + arenaData.items.Count);
        int selfRank = -1;
        int oldRank = -1;
        if (arenaData.items.Count > 0)
        {
            int rank = arenaData.rangestart + 1;
            foreach (LANRAREL.Rpcdata.GTopItem data in arenaData.items)
            {
                ListItemProxy proxy = _listArenaRank.AddItem(new RankItemData()
                                {
                                    Category = RankManager.RankTable.Rank,
                                    PlayerId = data.id,
                                    Change = data.oldrank == -1 ? 0 : -(rank - data.oldrank),
                                    Rank = rank++,
                                    VipLevel = data.vip_level,
                                    PlayerName = data.name.getString(),
                                    Number = data.value,
                                    Gender = (Metadata.Gender)(int)data.occupation
                                });
                RankItemClickHandler handler = proxy.GetHandler() as RankItemClickHandler;
                // Clicking a row makes it the Current selection, which triggers the player info
                // request in that property's setter.
                handler.OnItemClick = delegate(ListItemProxy p)
                {
                    Current = p;
                };
            }

            // Only the first page (rangestart 0) carries the player's own rank.
            if (arenaData.rangestart == 0)
            {
                selfRank = arenaData.selfrank;
                oldRank = arenaData.selfoldrank;
            }
        }

        // The player's own rank block is redrawn only for the first page. With no own rank it
        // shows "-". With no old rank the old rank is taken as the current one, so the difference
        // is 0 and the third sprite is used. Moving from 7th to 4th shows 3 with the first sprite,
        // a lower number counting as an improvement.
        if (arenaData.rangestart == 0)
        {
            _labelMyRank.text = selfRank == -1 ? "-" : selfRank.ToString();

            if (oldRank == -1)
            {
                oldRank = selfRank;
            }

            _labelMyUpAndDown.text = selfRank == -1 ? "-" : Math.Abs(selfRank - oldRank).ToString();

            if (selfRank < oldRank)
            {
                _spriteUpAndDown.spriteName = "common_sprite_a66";
            }
            else if (selfRank > oldRank)
            {
                _spriteUpAndDown.spriteName = "common_sprite_a67";
            }
            else
            {
                _spriteUpAndDown.spriteName = "common_sprite_a68";
            }

        }
    }

    public void UpdateStarList()
    {
        _listStarBig.RemoveAll();
        foreach (StarArenaController.StarEntry star in _controller.StarList())
        {
            _listStarBig.AddItem(star);
        }

        UpdateCurrentStarInfo();
    }

    public void UpdateStarSetList()
    {
        UpdateCurrentStarSetInfo();
    }

    public void UpdateRankList()
    {
        _listRank.RemoveAll();
        foreach (StarArenaController.RankEntry rank in _controller.RankList())
        {
            _listRank.AddItem(rank);
        }
    }

    /// <summary>
    /// Writes each champion's name into the label for its arena, or "----" when the arena has no
    /// champion (RoleId 0 or below). ArenaId must lie between 1 and 9 to index the nine labels.
    /// </summary>
    public void UpdateArenaChampion()
    {
        foreach (StarArenaController.ChampionEntry data in _controller.ChampionList())
        {
            if (data.RoleId > 0)
            {
                _labelCampions[data.ArenaId - 1].text = data.RoleName;
            }
            else
            {
                _labelCampions[data.ArenaId - 1].text = "----";
            }
        }
    }

    public void UpdateBuffInfoByExternal()
    {
        UpdateCommonInfo();
    }

    /// <summary>
    /// Refreshes the buff cost and bonus labels, then syncs each popup with BuffManager's current
    /// level for its type. A popup is only rewritten when its selection differs from the
    /// controller's description, and in that case the bonus label beside it is rewritten too.
    /// </summary>
    public void UpdateBuffSelectionInfo()
    {
        _labelBuffCost.text = _controller.GetCurrentBuffText();
        _labelBuffBonus.text = "+" + _controller.GetBuffSlots().ToString() + "%";

        foreach (KeyValuePair<Metadata.BuffSetTemplate.Type, int> buffID in BuffManager.GetInstance().GetLevelsByType())
        {
            if (buffID.Key == Metadata.BuffSetTemplate.Type.Speed && _poplistSpeed.selection != _controller.GetBuffDescription(buffID.Value))
            {
                _poplistSpeed.selection = _controller.GetBuffDescription(buffID.Value);
                _labelSpeedAdd.text = "+" + BuffManager.GetInstance().GetCardBonus(buffID.Value).ToString() + "%";
            }
            else if (buffID.Key == Metadata.BuffSetTemplate.Type.Color && _poplistColor.selection != _controller.GetBuffDescription(buffID.Value))
            {
                _poplistColor.selection = _controller.GetBuffDescription(buffID.Value);
                _labelColorAdd.text = "+" + BuffManager.GetInstance().GetCardBonus(buffID.Value).ToString() + "%";
            }
            else if (buffID.Key == Metadata.BuffSetTemplate.Type.Dismiss && _poplistDismiss.selection != _controller.GetBuffDescription(buffID.Value))
            {
                _poplistDismiss.selection = _controller.GetBuffDescription(buffID.Value);
            }
        }
    }

    /// <summary>
    /// Same two labels as UpdateBuffSelectionInfo, but filled from the cost hint and the total buff
    /// value, and the popups are not touched.
    /// </summary>
    public void UpdateCurrentBuffSelectionInfo()
    {
        _labelBuffCost.text = _controller.GetBuffCostHint();
        _labelBuffBonus.text = "+" + _controller.GetTotalBuffValue().ToString() + "%";
    }

    public void UpdateCurrentStarInfo()
    {
        UpdateCurrentStarInfo(false);
    }

    /// <summary>
    /// Marks the list item of the controller's current star as selected, passing mode 2 when
    /// delaySelect is true and 0 otherwise. Every item is redrawn, selected or not. The rest
    /// refreshes the buttons, requirements, energy cost labels and the update time label for the
    /// current star.
    /// </summary>
    public void UpdateCurrentStarInfo(bool delaySelect)
    {
        int mode = delaySelect ? 2 : 0;

        foreach (ListItemProxy data in _listStarBig)
        {
            if (_controller.CurrentStar() == (data.GetItemData() as StarArenaController.StarEntry).StarId)
            {
                _listStarBig.SetSelectItemDelay(mode, data);
            }
            data.RefreshItemUI();
        }


    

        // The close button is shown only when the controller reports that the arena can be
        // entered.
        NGUITools.SetActive(_goBtnClose, _controller.CanEnterArena());
        UIHelper.SetBackgroundActive(_goBtnMultiplayer, _controller.IsMultiplayerStarOpen());
        UIHelper.SetBackgroundActive(_goBtnSinglePlayer, _controller.IsSinglePlayerStar());

        UpdateCurrentCondition();

        for (int i = 0; i < _labelEnergyNeeded.Length; i++)
        {
            if (_labelEnergyNeeded[i] != null)
            {
                _labelEnergyNeeded[i].text = _controller.GetStarSetLevel().ToString();
            }
        }
		
		_labelUpdateTime.text = _controller.GetUpdateTimeHint();
    }

    public void UpdateCurrentStarSetInfo()
    {
    }

    /// <summary>
    /// Each header label takes one controller value as text. The buff label shows count over
    /// maximum, for example "2/5".
    /// </summary>
    public void UpdateCommonInfo()
    {
        _labelTotalPercent.text = _controller.GetArenaCount().ToString() + "%";
        _labelEnergyCount.text = _controller.GetChallengeCount().ToString();
        _labelMaxEnergyCount.text = _controller.GetRemainingChallenges().ToString();
        _labelTotalScore.text = _controller.GetRefreshTime().ToString();
        _labelBuffCount.text = _controller.GetBuffCarCount().ToString() + "/" + _controller.GetBuffCarMax().ToString();
    }

    private void UpdateCurrentCondition()
    {
        for (int i = 0; i < _labelConditions.Length; i++)
        {
            string content = _controller.GetStarInfoText(i);
            _labelConditions[i].text = content;
        }
    }

    public void RestartBuffCountDown()
    {
        _dlgAddBuff.RefreshAndRestart();
    }

    public void RestartEnergyCountDown()
    {
        _dlgAddEnergy.RefreshAndRestart();
    }
	
	
}

/// <summary>
/// Modal viewer listing the items of a gift bag template, with a title that depends on the bag
/// type.
/// </summary>
public class UIGiftBagViewer : MBDlgBase
{
    public const string DialogName = "dialog_checkGiftBagContent";

    private GameObject Button_back;
    private GameObject[] Label;//0==普通礼包 1==可选礼包 2==随机礼包
    private UIListView list_giftBagContent;
	
	public UIGiftBagViewer()
	{
	}

    // Use this for initialization
    protected override void OnPostInit()
    {
        _InitUIComponent();
    }

    /// <summary>
    /// The three titles are kept in a fixed order, and ShowDialog switches them by index.
    /// </summary>
    private void _InitUIComponent()
    {
        Label = new GameObject[]{
            ExtendedTransform.GetChildByName(base.transform,"Label_titleAll").gameObject,
            ExtendedTransform.GetChildByName(base.transform, "Label_titleOptional").gameObject,
                ExtendedTransform.GetChildByName(base.transform, "Label_titleRandom").gameObject};
        list_giftBagContent = ExtendedTransform.GetChildByName(base.transform, "list_giftBagContent").GetComponent<UIListView>();
        list_giftBagContent.DefaultItemType = "item_item";
        list_giftBagContent.SetPrefabType<UIAttachItem>("item_item");

        Button_back = ExtendedTransform.GetChildByName(base.transform, "Button_back").gameObject;
        UIEventListener.Get(Button_back).onClick = (obj) =>
        {
            Show(false);
        };
    }

    /// <summary>
    /// Fills the list with one slot per gift (id and count), opens the dialog, then shows the
    /// single title that matches the bag type. For any other type the titles keep whatever state
    /// they had before.
    /// </summary>
    public void ShowDialog(Metadata.GiftBagTemplate template)
    {
        list_giftBagContent.RemoveAll();
        foreach (Metadata.GiftBagTemplate.Gift gift in template.gifts)
        {
            list_giftBagContent.AddItem<ItemSlotLoader>(new ListItems.ItemSlot(gift.id, gift.count));
        }

        DoModal();
        switch (template.element_type)
        {
            case Metadata.ItemType.IT_GIFT_BAG_ORDINARY:
                NGUITools.SetActive(Label[0], true);
                NGUITools.SetActive(Label[1], false);
                NGUITools.SetActive(Label[2], false);
                break;
            case Metadata.ItemType.IT_GIFT_BAG_RANDOM:
                NGUITools.SetActive(Label[0], false);
                NGUITools.SetActive(Label[1], false);
                NGUITools.SetActive(Label[2], true);
                break;
            case Metadata.ItemType.IT_GIFT_BAG_SELECT:
                NGUITools.SetActive(Label[0], false);
                NGUITools.SetActive(Label[1], true);
                NGUITools.SetActive(Label[2], false);
                break;
        }
    }
}

namespace ListItems
{
    /// <summary>
    /// Item mediator that only carries a SelectCallback delegate, taking the list view and an
    /// integer, and has no behaviour of its own.
    /// </summary>
    internal class ListSelectCallbackHolder : ItemMediator
    {
        public Action<UIListView, int> SelectCallback;

        public ListSelectCallbackHolder()
        {
        }
    }
}
