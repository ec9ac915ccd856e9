/*
 * Drives the leaderboard dialog: it builds the category and rank lists, asks RankManager for ranks
 * 0..19 of the selected table when the dialog shows or the category changes, and asks for 20 more
 * when the list is scrolled near its end. UpdateUI and UpdateLineFrdRankUI append rows from
 * RankManager's caches and clear the paging flag set by the scroll handler. Clicking a row loads
 * that player's info into a rotatable preview model. Update requests head photos one row per
 * frame, and RefreshPhoto applies them. The root binds to RankController after init and unbinds on
 * release or destroy.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using LANRAREL;
using Rpcdata = LANRAREL.Rpcdata;
using ListItems;
using Gameplay;
using App.Layout;
using DanceGame;
using Activities;
using ActivityControllers;
using Metadata;

internal class UIRankRoot : MBRootBase {

    public const string DialogName = "dialog_leaderboards";
    /// <summary>
    /// Page size for scroll requests; the first page, 0..19, is also 20 rows.
    /// </summary>
    private const int count = 20;

    /// <summary>
    /// Preview model shown for the selected row; Update rotates it by touch while it is set.
    /// </summary>
    private CharacterPresenter _demoPlayer;
    private RankController _controller;
    private ListItemProxy current;
    private MBDlgBase _dlgRank;
    private UIListView list_category;
    private UIListView list_rank;
    private UILabel Label_myRank;
    private UILabel Label_myUpAndDown;
    private UISprite Sprite_upAndDown;
    /// <summary>
    /// Last rank index requested so far: 19 after RefreshTable, then 20 more per scroll request.
    /// </summary>
    private int rangeend;
    /// <summary>
    /// Row whose head photo Update checks next; it wraps to 0 past the end of list_rank.
    /// </summary>
    private int getPhotoIndex;
    private bool getPhoto;
    /// <summary>
    /// True from a scroll page request until UpdateUI or UpdateLineFrdRankUI runs; RefreshTable
    /// also resets it.
    /// </summary>
    private bool pageRequested;
    /// <summary>
    /// Starts on PersonalLevel, matching the category item that _InitUIComponent creates checked.
    /// </summary>
    private RankManager.RankTable curtable = RankManager.RankTable.PersonalLevel;

    /// <summary>
    /// Static, so every instance shares the count of ShowDomePlayer calls since the last garbage
    /// collection.
    /// </summary>
    static int GC_COUNT = 0;
    private void OnDestroy() {
        _controller.Bind(null);
    }

    /// <summary>
    /// The dialog must exist before OnPostInit, since _InitUIComponent and _RegisterEvent look up
    /// its items.
    /// </summary>
    protected override void OnPreInit() {
        _controller = UIControllerManager.GetUIController<RankController>("UIRankController");
        _CreateUIDialog();
    }

    protected override void OnPostInit() {
        _InitUIComponent();
        _RegisterEvent();

        // Instance is published and the controller bound only after the lists and events are
        // ready.
        Instance = this;
        _controller.Bind(this);
    }

    protected override void OnRelease() {
        Instance = null;
        _controller.Bind(null);
    }

    /// <summary>
    /// Returns false only when the dialog was never created, and zone dialogs are closed first on
    /// every call. With login status 0 and no bound line account, the dialog is shown or hidden
    /// directly. With status 1, or status 0 and a bound account, showing asks the platform for the
    /// played-friend list instead, and only hiding acts directly. Any other status changes nothing
    /// but still returns true.
    /// </summary>
    public bool Show(bool isShow) {
        if(_dlgRank != null) {
            DialogManager.Instance().CloseZoneDialogs(1);
            if(ApiManager.PlatformApi.GetLoginStatus() == 0 && !FriendActionHelper.IsLineAccountBound()) {
                _dlgRank.Show(isShow);
            } else if(ApiManager.PlatformApi.GetLoginStatus() == 1 ||
                     (ApiManager.PlatformApi.GetLoginStatus() == 0 && FriendActionHelper.IsLineAccountBound())) {
                if(isShow) {
                    DebugLog.Log("UIRankRoot:Show---GetPlatformPlayedFriendList()", new object[] {});
                    ApiManager.PlatformApi.GetPlatformPlayedFriendList();
                } else {
                    _dlgRank.Show(isShow);
                }
            }
            return true;
        }
        return false;
    }

    public static UIRankRoot Instance {
        get;
        private set;
    }

    public bool Visible {
        get {
            return _dlgRank != null && _dlgRank.IsShow();
        }
    }

    public void ShowRankDlg() {
        if(_dlgRank != null) {
            _dlgRank.Show(true);
        }
    }

    /// <summary>
    /// Setting the current table again does nothing. A new table leaves only the matching category
    /// item checked and reloads the rank list from its first page.
    /// </summary>
    public RankManager.RankTable Table {
        get {
            return curtable;
        }
        set {
            if (value != curtable) {
                Debug.Log("Table: " + curtable + "--->" + value);
                curtable = value;
                foreach (ListItemProxy g in list_category) {
                    RankCategoryData i = g.GetItemData() as RankCategoryData;
                    i.IsChecked = i.Table == curtable;
                    i.Refresh();
                }
                RefreshTable();
            }
        }
    }

    /// <summary>
    /// Resets the paging state along with the rows. rangeend of 19 makes the next scroll ask for
    /// 20..39, and getPhotoIndex of 0 restarts photo loading at the new first row.
    /// </summary>
    private void RefreshTable() {
        list_rank.RemoveAll();
        pageRequested = false;
        // Line-friend ranks use their own request and cache; all other tables go through
        // RequestTopTable.
        if (curtable == RankManager.RankTable.LineFriendStagePoint) {
            RankManager.RequestLineFriendsRank(0, 19);
        } else {
            RankManager.RequestTopTable(0, 19, curtable);
        }
        Debug.Log("RefreshTable---->" + curtable);
        rangeend = 19;
        getPhotoIndex = 0;
    }

    /// <summary>
    /// Selecting a different row shows that player's preview. Faction rows map PlayerId through
    /// PlayerIdMapper to a master role id. Line-friend rows, and ids of 0 or below, never load a
    /// preview.
    /// </summary>
    public ListItemProxy Current {
        get {
            return current;
        }
        set {
            if (current != value) {
                current = value;
                RankItemData b = current.GetItemData() as RankItemData;
                long id;
                if (b.Category == RankManager.RankTable.FactionLevel) {
                    id = PlayerIdMapper.GetInstance().GetMasterRoleId(b.PlayerId);
                } else {
                    id = b.PlayerId;
                }

                if(id > 0 && b.Category != RankManager.RankTable.LineFriendStagePoint) {
                    QueryGetPlayerInfo_Re.Instance.GetData(id, (PlayerInfoEntry info) => {
                        ShowDomePlayer(info.Info.playerinfo);
                    });
                }
            }
        }
    }

    /// <summary>
    /// Applies a photo to the first non-faction row whose PlayerId is roleID. A null texture marks
    /// the row pending, so Update stops asking for it, and any match advances getPhotoIndex so
    /// Update moves on. Rows are redrawn only while the dialog shows; otherwise they just keep the
    /// data.
    /// </summary>
    public void RefreshPhoto(long roleID, Texture2D texture) {
        for (int i = 0; i < list_rank.Length; i++) {
            ListItemProxy item = list_rank[i];
            if (item != null) {
                RankItemData proxy = item.GetItemData() as RankItemData;
                if (proxy != null && proxy.Category != RankManager.RankTable.FactionLevel && proxy.PlayerId == roleID) {
                    proxy.HeadTexture = texture;
                    proxy.IsPending = texture == null;
                    Debug.Log("SetPhoto " + proxy.PlayerName + ", texture" + (texture == null ? "==null" : "!=null"));
                    if (_dlgRank.IsShow()) {
                        proxy.Refresh();
                    }
                    getPhotoIndex++;
                    getPhoto = false;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Redraws the first faction row with this id while the dialog shows; no row data changes here.
    /// </summary>
    public void RefreshClub(long id) {
        Debug.Log("RefreshClub ----> " + id);
        for (int i = 0; i < list_rank.Length; i++) {
            ListItemProxy item = list_rank[i];
            if (item != null) {
                RankItemData proxy = item.GetItemData() as RankItemData;
                if (proxy != null && proxy.Category == RankManager.RankTable.FactionLevel && proxy.PlayerId == id) {
                    Debug.Log("SetClubIcon " + proxy.PlayerName);
                    if (_dlgRank.IsShow()) {
                        proxy.Refresh();
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Appends the cached page of Table to the rows already present; RefreshTable is what clears
    /// them. RankManager.tableCache[Table] must already hold a reply, since a null entry would
    /// throw. Ranks count from rangestart + 1.
    /// </summary>
    public void UpdateUI() {
        pageRequested = false;
        TopTableGet_Re info = RankManager.tableCache[Table];
        Debug.Log("UpdateUI list_rank->" + list_rank.Length + " Items->" + info.rangestart + "-" + info.rangeend + "-" + info.items.Count);

        int selfrank = -1;
        int selfoldrank = -1;

        if (info.items.Count > 0) {
            int num = info.rangestart + 1;
            foreach (Rpcdata.GTopItem item in info.items) {
                // Change is oldrank minus the new rank, or 0 when oldrank is -1, so rank 5 with
                // oldrank 8 gives 3. Gender is read from the occupation field.
                RankItemData proxy = new RankItemData() {
                    Category = Table,
                    PlayerId = item.id,
                    Change = item.oldrank == -1 ? 0 : (-(num - item.oldrank)),
                    Rank = num++,
                    VipLevel = item.vip_level,
                    PlayerName = item.name.getString(),
                    Number = item.value,
                    Gender = (Metadata.Gender)(int)item.occupation
                };
                RankItemClickHandler cccc = list_rank.AddItem(proxy).GetHandler() as RankItemClickHandler;
                cccc.OnItemClick = (ListItemProxy itemProxy) => {
                    Current = itemProxy;
                };
            }
            // Only the first page carries the player's own rank into the labels.
            if (info.rangestart == 0) {
                selfrank = info.selfrank;
                selfoldrank = info.selfoldrank;
            }
        }
        // The first page shows the player's own rank. Rank 3 after old rank 7 shows 4 with
        // common_sprite_a66. A missing old rank counts as unchanged and shows 0 with
        // common_sprite_a68. An empty first page leaves both values at -1 and shows - with
        // common_sprite_a68.
        if (info.rangestart == 0) {
            Label_myRank.text = selfrank == -1 ? "-" : selfrank.ToString();
            NGUITools.SetActive(Label_myUpAndDown.gameObject, true);
            NGUITools.SetActive(Sprite_upAndDown.gameObject, true);
            if (selfoldrank == -1) {
                selfoldrank = selfrank;
            }
            Label_myUpAndDown.text = selfrank == -1 ? "-" : System.Math.Abs(selfrank - selfoldrank).ToString();

            if (selfrank < selfoldrank) {
                Sprite_upAndDown.spriteName = "common_sprite_a66";
            } else if (selfrank > selfoldrank) {
                Sprite_upAndDown.spriteName = "common_sprite_a67";
            } else {
                Sprite_upAndDown.spriteName = "common_sprite_a68";
            }
        }
    }

    /// <summary>
    /// Line-friend counterpart of UpdateUI: appends rows from RankManager.lineFriendRankCache,
    /// which must not be null. Each name comes from the stored friend whose PrimaryText equals the
    /// UTF-8 line_playerid; a friend not found, or an empty name, leaves PlayerName null. The up
    /// and down widgets are hidden for this table.
    /// </summary>
    public void UpdateLineFrdRankUI() {
        pageRequested = false;
        GetLineFriendsRank_Re info = RankManager.lineFriendRankCache;
        Debug.Log("UpdateLineFrdRankUI list_rank->" + list_rank.Length + " Items->" + info.rankstart + "-" + info.rankend + "-" + info.line_friends_rank.Count);
        if (info.line_friends_rank.Count > 0) {
            int num = info.rankstart + 1;    //排名的序列号
            foreach (Rpcdata.LineFriendRank item in info.line_friends_rank) {
                DebugLog.Log("UpdateLineFrdRankUI:roleid = {0},serverid = {1},max_stage_score = {2}", item.roleid, item.serverid, item.max_stage_score);
                string roleName = null;
                List<TripleText> list = RankManager.GetLineFriends();
                foreach (var gUser in list) {
                    if (gUser.PrimaryText.Equals(item.line_playerid.getString("utf-8"))) {
                        string tempName = gUser.SecondaryText;
                        tempName = ExternalNames.StripSurrogates(tempName);
                        if (!ExtendedString.IsNullOrEmpty(tempName)) {
                            // Names longer than 10 characters are cut, so a 12-character name
                            // becomes its first 10 characters plus "...".
                            if (tempName.Length > 10) {
                                roleName = tempName.Substring(0, 10) + "...";
                            } else {
                                roleName = tempName;
                            }
                        }
                        break;
                    }
                }

                // Extra keeps the server id, which Update passes to PhotoCache for line-friend
                // rows.
                RankItemData proxy = new RankItemData() {
                    Category = Table
                    , PlayerId = item.roleid
                    , Extra = item.serverid
                    , Rank = num++
                    , VipLevel = item.vip_level
                    , PlayerName = roleName
                    , Number = item.max_stage_score
                    , Gender = (Metadata.Gender)item.gender };
                RankItemClickHandler cccc = list_rank.AddItem(proxy).GetHandler() as RankItemClickHandler;
                cccc.OnItemClick = (ListItemProxy itemProxy) => {
                    Current = itemProxy;
                };
            }
            // self_rank is shown plus one, so it is read as zero-based here. The label keeps its
            // old text when the page is empty.
            Label_myRank.text = (info.self_rank + 1).ToString();
        }
        NGUITools.SetActive(Label_myUpAndDown.gameObject, false);
        NGUITools.SetActive(Sprite_upAndDown.gameObject, false);
    }

    /// <summary>
    /// _dlgRank stays null if the dialog cannot be created; Show and ShowRankDlg then do nothing.
    /// </summary>
    private void _CreateUIDialog() {
        GameObject dialogObj = this.CreateDialog<MBDlgBase>(DialogName);
        if (dialogObj != null) {
            _dlgRank = dialogObj.GetComponent<MBDlgBase>();
        }
    }

    /// <summary>
    /// Builds the category list. The line-friend category comes first, and only when the login
    /// status is not 0 or a line account is bound. The four other tables follow with PersonalLevel
    /// checked, so only these categories can be chosen here.
    /// </summary>
    private void _InitUIComponent() {
        if (_dlgRank != null) {
            list_category = _dlgRank.GetDlgItem<UIListView>("list_category");
            list_category.DefaultItemType = "item_category";
            list_category.SetPrefabType<UIRankCategoryItem>("item_category");
            list_rank = _dlgRank.GetDlgItem<UIListView>("list_rank");
            list_rank.DefaultItemType = "item_rankInfo";
            list_rank.SetPrefabType<UIRankItem>("item_rankInfo");
            list_rank.SetMediator<RankItemClickHandler>();

            Label_myRank = _dlgRank.GetDlgItem<UILabel>("Label_myRank");
            Label_myUpAndDown = _dlgRank.GetDlgItem<UILabel>("Label_myUpAndDown");
            Sprite_upAndDown = _dlgRank.GetDlgItem<UISprite>("Sprite_upAndDown");
            if (ApiManager.PlatformApi.GetLoginStatus() != 0 || FriendActionHelper.IsLineAccountBound()) {
                Debug.Log("******_InitUIComponent list_category added TOP_LINEFRIEND_STAGE_POINT, when GetLoginStatus:"
                    + ApiManager.PlatformApi.GetLoginStatus() + ", IsBindLineAccount:" + FriendActionHelper.IsLineAccountBound());
                list_category.AddItem(new RankCategoryData(RankManager.RankTable.LineFriendStagePoint, false));
            } else {
                Debug.Log("******_InitUIComponent passed the condition, why still has this fucking thing?");
            }
            list_category.AddItem(new RankCategoryData(RankManager.RankTable.PersonalLevel, true));
            list_category.AddItem(new RankCategoryData(RankManager.RankTable.PersonalCash, false));
            list_category.AddItem(new RankCategoryData(RankManager.RankTable.PersonalStagePoint, false));
            list_category.AddItem(new RankCategoryData(RankManager.RankTable.FactionLevel, false));
            Label_myRank.text = "-";
            Label_myUpAndDown.text = "-";
            Sprite_upAndDown.spriteName = "common_sprite_a68";
        }
    }

    private void _RegisterEvent() {
        list_rank.VScrollBar.onChange += (UIScrollBar sb) => {
            // Near the bottom, the next page is requested; further scroll events wait until that
            // page's reply arrives.
            if (sb.scrollValue > 0.9 && !pageRequested) {
                pageRequested = true;
                if (curtable == RankManager.RankTable.LineFriendStagePoint) {
                    RankManager.RequestLineFriendsRank(rangeend + 1, rangeend + count);
                } else {
                    RankManager.RequestTopTable(rangeend + 1, rangeend + count, curtable);
                }
                // rangeend grows when the request is sent, not when the reply arrives: from 19,
                // the first scroll asks for 20..39 and leaves rangeend at 39.
                rangeend += count;
            }
        };
        // The hide handler is added with +=, while the show handler below is assigned and replaces
        // any earlier one.
        _dlgRank.EventDialogHide += (MBDlgBase dlg) => {
            OnCloseRankDialog();
        };
        // Every show clears RankManager's caches and reloads the first page, so reopening always
        // fetches fresh ranks. It also resets the preview to the local player.
        _dlgRank.EventDialogShow = (MBDlgBase g) => {
            Debug.Log("*********UIRankRoot:EventDialogShow>>>>>>>>>>>>");
            RequestSender.SendOpenInterface(12);
            RankManager.ClearTableCache();
            RefreshTable();
            ShowDomePlayer(null);
        };
    }

    /// <summary>
    /// Clearing _demoPlayer stops Update from rotating it. The demo player is then placed at the
    /// local player's position and rotation.
    /// </summary>
    public void OnCloseRankDialog() {
        Vector3 pos = LocalPlayer.GetInstance().GetPosition();
        Quaternion rotate = (LocalPlayer.GetInstance() as SceneNode).GetRotation();
        _demoPlayer = null;
        DemoBabyManager.EnterDemoPlayer(pos, rotate);
        FocusHelper.ForceSetFocusType(FocusHelper.FocusType2.b);
    }

    /// <summary>
    /// 展示详细信息
    /// </summary>
    public void ShowDomePlayer(LANRAREL.Rpcdata.PlayerBriefInfo briefInfo) {
        // Gender 0 means Male and anything else Female, and the other gender's preview is hidden.
        // A null briefInfo shows the local player's current gender with no equipment. Every sixth
        // call collects garbage, since GC_COUNT runs 1..6 and is reset at 6.
        if (briefInfo != null) {
            Gender gen = briefInfo.gender == 0 ? Gender.Male : Gender.Female;
            _demoPlayer = DemoBabyManager.GetDemoBabyForRoleCreate(gen, briefInfo.equipment);
            if (gen == Gender.Female) {
                DemoBabyManager.SetPreviewVisible(Gender.Male, false);
            } else {
                DemoBabyManager.SetPreviewVisible(Gender.Female, false);
            }
        } else {
            _demoPlayer = DemoBabyManager.GetDemoBabyForRoleCreate(LocalPlayer.GetInstance().CurrentGender(), null);
        }
        DemoBabyManager.ExitDemoBaby();
        GC_COUNT++;
        if (GC_COUNT > 5) {
            GC_COUNT = 0;
            Game.CollectGarbage();
        }
    }

    /// <summary>
    /// Loads head photos one row per frame while the dialog is ready and shown. A null row, or a
    /// non-faction row that already has a texture or is pending, advances getPhotoIndex. A
    /// non-faction row with neither asks PhotoCache for its photo, using the current server for top
    /// tables and Extra for line-friend rows, and RefreshPhoto advances the index when the photo
    /// arrives.
    /// </summary>
    void Update() {
        if (_demoPlayer != null) {
            if (_demoPlayer.ModelObject() != null) {
                _demoPlayer.HandleTouchRotation(0.1F, 0.1F, 0.4F, 0.8F);
            }
        }

        if (_dlgRank.IsReady && _dlgRank.IsShow()) {
            if (getPhotoIndex < list_rank.Length) {
                ListItemProxy proxy = list_rank[getPhotoIndex];
                if (proxy == null) {
                    getPhotoIndex++;
                } else {
                    RankItemData p = proxy.GetItemData() as RankItemData;
                    if (p.Category != RankManager.RankTable.FactionLevel) {
                        if (p.HeadTexture == null && !p.IsPending) {
                            getPhoto = true;
                            if (p.Category != RankManager.RankTable.LineFriendStagePoint) {
                                PhotoCache.Instance.QueryFacePhoto(Game.Instance.CurServerId, p.PlayerId, true, false);
                            } else {
                                PhotoCache.Instance.QueryFacePhoto(p.Extra, p.PlayerId, true, false);
                            }
                        } else {
                            getPhotoIndex++;
                        }
                    }
                }
            }
        }
        // Wrapping to 0 lets rows appended by later pages be visited again from the top.
        if (_dlgRank.IsReady && _dlgRank.IsShow()) {
            if (getPhotoIndex >= list_rank.Length) {
                getPhotoIndex = 0;
            }
        }
    }
}
