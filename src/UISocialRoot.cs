/*
 * Builds and drives the social dialog: one list view in which six category headers (Lover,
 * Friends, Blocked, Recommended, Applied, Invited) are each followed by their member rows, plus
 * two LINE friend dialogs that calls are only forwarded to. OnPreInit creates the dialogs, and
 * OnPostInit looks up their controls, wires events, fills the list and registers the root with
 * SocialController, which then calls the On* handlers as relations change. Row positions are
 * derived from group sizes, so the groups and the list must be changed together through AddItem,
 * ModifyItem, RemoveItem and Clear.
 */
using System;

using System.Collections.Generic;

using UnityEngine;



using LANRAREL.Common;



using ListItems;
using Gameplay;
using DanceGame;
using ActivityControllers;
using App.Layout;



using SocialCategory = ListItems.SocialPlayer.SocialCategory;



public class UISocialRoot : MBRootBase
{
	/////////////////////////////////////////////////////////////////////////
	//Social Dialog
	public const string DialogName = "dialog_social";

	//Social Line Dialog
	private UILineFriendListDlg _dlgLineFriendList;
	private UILineFriendRoleListDlg _dlgLineFriendRoleList;

	#region UI Data
	private SocialController _controller;
	#endregion

	#region UI Mutable ComponentS
	private MBDlgBase _dlgSocial;                             //社交对话框

	private UIListView list_socialCategory;                //社交菜单list

	private UIImageButton Button_search;				   //搜索按钮
	private UIInput Input_searchPlayers;				   //输入信息搜索内容

	private UILabel Label_playerName;					   //玩家名字
	#endregion

	/// <summary>
	/// Order of the group headers in the list; it must match the order UpdateUI adds them in, since
	/// GetGroupItemIndex sums group sizes in this order.
	/// </summary>
	private readonly List<SocialCategory> itemindexs = new List<SocialCategory>();
	/// <summary>
	/// Rows held per category, each group mirroring the rows under its header.
	/// </summary>
	private readonly Dictionary<SocialCategory, ItemGroup> items = new Dictionary<SocialCategory, ItemGroup>();

	/// <summary>
	/// Both collections hold the same six categories; SocialCategory.Pending has no group.
	/// </summary>
	public UISocialRoot()
	{
		this.items.Add(SocialCategory.Lover, new ItemGroup(SocialCategory.Lover));
		this.items.Add(SocialCategory.Friends, new ItemGroup(SocialCategory.Friends));
		this.items.Add(SocialCategory.Blocked, new ItemGroup(SocialCategory.Blocked));
		this.items.Add(SocialCategory.Recommended, new ItemGroup(SocialCategory.Recommended));
		this.items.Add(SocialCategory.Applied, new ItemGroup(SocialCategory.Applied));
		this.items.Add(SocialCategory.Invited, new ItemGroup(SocialCategory.Invited));

		this.itemindexs.Add(SocialCategory.Lover);
		this.itemindexs.Add(SocialCategory.Friends);
		this.itemindexs.Add(SocialCategory.Blocked);
		this.itemindexs.Add(SocialCategory.Recommended);
		this.itemindexs.Add(SocialCategory.Applied);
		this.itemindexs.Add(SocialCategory.Invited);
	}

	private void CreateLineFriendDlg()
	{
		// Both LINE dialogs are created here, before OnPostInit calls InitUIComponent and
		// RegisterEvent on them.
		_dlgLineFriendList 	  = this.CreateDialog<UILineFriendListDlg>("dialog_socialLINE").GetComponent<UILineFriendListDlg>();
		_dlgLineFriendRoleList = this.CreateDialog<UILineFriendRoleListDlg>("dialog_roleLINE").GetComponent<UILineFriendRoleListDlg>();
	}
	private void InitLineFriendDlgComponent()
	{
		_dlgLineFriendList.InitUIComponent();
		_dlgLineFriendRoleList.InitUIComponent();
	}
	private void RegisterLineFriendDlgEvent()
	{
		_dlgLineFriendList.RegisterEvent();
		_dlgLineFriendRoleList.RegisterEvent();
	}

	public void UpdateLineFriendListDlg()
	{
		_dlgLineFriendList.UpdateUI();
	}

	public void UpdateLineFriendRoleListDlg()
	{
		_dlgLineFriendRoleList.UpdateUI();
	}

	public void ShowLineFriendRoleListDlg()
	{
		_dlgLineFriendRoleList.Show(true);
		UpdateLineFriendRoleListDlg();
	}

	public void ShowLineFriendListDlg()
	{
		// Hides the role list, then refreshes the friend list before showing it.
		_dlgLineFriendRoleList.Show(false);
        // The two log lines bracket UpdateUI with a millisecond timestamp, so their difference is
        // how long the update took.
        DebugLog.LogFormat("UISocialRoot：ShowLineFriendListDlg---UpdateLineFriendListDlg before time:{0}", (DateTime.Now - DateTime.Parse("1970-1-1")).TotalMilliseconds.ToString());
		UpdateLineFriendListDlg();
        DebugLog.LogFormat("UISocialRoot：ShowLineFriendListDlg---UpdateLineFriendListDlg after time:{0}", (DateTime.Now - DateTime.Parse("1970-1-1")).TotalMilliseconds.ToString());
		_dlgLineFriendList.Show(true);
	}

	public void HideLineFriendListDlg()
	{
		_dlgLineFriendList.Show(false);
	}

	public bool IsShowLineFriendListDlg()
	{
		return _dlgLineFriendList.IsShow();
	}

	public void ShowCurrentPage()
	{
		_dlgLineFriendList.ShowCurrentPage();
	}

	public void UpdateCurrentPage()
	{
		_dlgLineFriendList.UpdateCurrentPage();
	}

	public void SetLineImage(string lineId, Texture2D texture)
	{
		// Each dialog receives the head image only while it is shown.
		if(_dlgLineFriendList.IsShow())
		{
			_dlgLineFriendList.SetHeadImage(lineId, texture);
		}
		
		if(_dlgLineFriendRoleList.IsShow())
		{
			_dlgLineFriendRoleList.SetLineFriendHeadImage(lineId, texture);
		}
	}

	public void SetRecallState(string lineId, bool enableState)
	{
		_dlgLineFriendList.SetRecallState(lineId, enableState);
	}

	public void SetButtonEnable()
	{
		_dlgLineFriendList.SetButtonEnable();
	}

	/// <summary>
	/// Returns the list row of the category's header: one header row plus its item rows for every
	/// group before it. E.g. with 1 lover and 3 friends, Blocked's header is at (1+1)+(3+1) = 6. A
	/// category not in itemindexs gives -1.
	/// </summary>
	private int GetGroupItemIndex( SocialCategory type )
	{
		var index = this.itemindexs.IndexOf( type );
		if ( index == -1 )
			return -1;

		var i = 0;
		for ( var j = 0; j < index; j++ )
			i += this.items[this.itemindexs[j]].ItemCount() + 1;
		return i;
	}

	void OnDestroy()
	{
        // Unhooks the root from the controller, as OnRelease also does.
        _controller.SetSocialRoot(null);
	}

	protected override void OnPreInit() 
	{
		_controller 			= UIControllerManager.GetUIController<SocialController>("UISocialController");
        _CreateUIDialog();
	}

	protected override void OnPostInit() 
	{
		// Order matters: controls must be found before events are hooked to them and before
		// UpdateUI fills list_socialCategory, and the controller learns of this root only after
		// the list is filled.
		_InitUIComponent();
		_RegisterEvent();
        UpdateUI();

		Instance = this;

        _controller.SetSocialRoot(this);
	}

	protected override void OnRelease() 
	{
		Instance = null;

        _controller.SetSocialRoot(null);
	}

    /// <summary>
    /// Returns false, without touching any label, when the social dialog was not created.
    /// </summary>
    public bool Show(bool isShow)
    {
        if (_dlgSocial != null)
        {
            // The VIP prefix is added only when IsVipSystemOpen() is true and the VIP level is above zero;
            // otherwise the null concatenates as an empty string, leaving just the display name.
            Label_playerName.text = (LocalPlayer.IsVipSystemOpen() && LocalPlayer.GetInstance().VipLevel() > 0 ? "VIP" + LocalPlayer.GetInstance().VipLevel() + " " : null) + LocalPlayer.GetInstance().DisplayName();
            _dlgSocial.Show(isShow);
            return true;
        }
        return false;
    }

	internal void AddItem( ItemGroup group , FriendItem item )
	{
		// index is the header row; group.Add gives the item's position within the group, so its
		// row is index + i + 1.
		var index = this.GetGroupItemIndex( group.Type );
		if ( index == -1 )
			return;
		
		var i = group.Add( item );
		if ( i == -1 )
			return;

        ListItemProxy mCtrl = this.list_socialCategory.InsertItem(item, "item_detail", index + i + 1);
        item.Ctrl = mCtrl;

        UIListItemBase groupTag = list_socialCategory[index].GetItemUI();
        // A new row is visible only when the group header's row UI exists and its
        // Checkbox_category is checked.
        mCtrl.SetVisible(groupTag != null && ExtendedTransform.GetChildComponent<UICheckbox>(groupTag, "Checkbox_category").isChecked);
	}

	internal void ModifyItem( ItemGroup group , FriendItem item )
	{
		// Either lookup failing, unknown category or item not in the group, leaves list and group
		// unchanged.
		var index = this.GetGroupItemIndex( group.Type );
		if ( index == -1 )
			return;

		var i = group.Index( item );
		if ( i == -1 )
			return;

		// Removes the old row and reinserts it at the group's tail, which moves the modified item
		// to the end of the group; the group's own order follows.
		this.list_socialCategory.RemoveAtOnce( index + i + 1 );
		group.Remove( item );
		group.Add( item );
		// After the re-add the group has n items, so index + n is the last row of the group, with
		// the header at index and items at index+1 to index+n.
		item.Ctrl = this.list_socialCategory.InsertItem( item , "item_detail" , index + group.ItemCount() );
	}

	internal void RemoveItem( ItemGroup group , FriendItem item )
	{
		var index = this.GetGroupItemIndex( group.Type );
		if ( index == -1 )
			return;

		// Remove returns the item's former position, which gives its row the same way AddItem
		// does.
		var i = group.Remove( item );
		if ( i == -1 )
			return;

		this.list_socialCategory.RemoveAtOnce( index + i + 1 );
	}

	internal void Clear( ItemGroup g )
	{
		var index = this.GetGroupItemIndex( g.Type );
		// Each RemoveAtOnce shifts later rows up by one, so every row of the group is taken from
		// the slot right below its header.
		for ( var i = index + 1; i <= index + g.ItemCount(); i++ )
			this.list_socialCategory.RemoveAtOnce( index + 1 );
		// The loop bound reads ItemCount, so the group is emptied only after its rows are gone.
		g.Clear();
	}

	private void UpdateUI()
	{
        // Rebuilds the whole list: headers first, in the itemindexs order, then every relation,
        // the lover and the recent contacts.
        this.list_socialCategory.RemoveAll();

        this.list_socialCategory.AddItem(this.items[SocialCategory.Lover], "item_socialCategory");
        this.list_socialCategory.AddItem(this.items[SocialCategory.Friends], "item_socialCategory");
        this.list_socialCategory.AddItem(this.items[SocialCategory.Blocked], "item_socialCategory");
        this.list_socialCategory.AddItem(this.items[SocialCategory.Recommended], "item_socialCategory");
        this.list_socialCategory.AddItem(this.items[SocialCategory.Applied], "item_socialCategory");
        this.list_socialCategory.AddItem(this.items[SocialCategory.Invited], "item_socialCategory");

        // Array.Sort orders relations by the online flags, false before true, so offline relations
        // are added first; the keys come from a second GetRelations call, so both calls must yield
        // the same order.
        var relations = FriendActionHelper.GetRelations().ToArray();
        var online = ExtendedEnumerable.ToArray(ExtendedEnumerable.MapTo(FriendActionHelper.GetRelations(), relations_ => relations_.IsOnline));
        Array.Sort(online, relations);

        foreach (var i in relations)
        {
            // Friends and Blocked are exclusive, with Friends winning; Applied and Invited are
            // added independently of them.
            if (i.HasCategory(SocialCategory.Friends))
                this.AddItem(this.items[SocialCategory.Friends], new FriendItem(i));
            else if (i.HasCategory(SocialCategory.Blocked))
                this.AddItem(this.items[SocialCategory.Blocked], new FriendItem(i));
            if (i.HasCategory(SocialCategory.Applied))
                this.AddItem(this.items[SocialCategory.Applied], new FriendItem(i));
            if (i.HasCategory(SocialCategory.Invited))
                this.AddItem(this.items[SocialCategory.Invited], new FriendItem(i));
        }


        this.OnLoverChanged();
		
		// The comparer orders unpinned contacts before pinned ones and treats contacts with equal
		// pin state as equal.
		FriendActionHelper.GetRecentFriends().Sort( (f1 , f2) => {
            if (f1.IsPinned == f2.IsPinned)
                return 0;
            if (f1.IsPinned)
                return 1;
            return -1;
        });

		foreach(var item in FriendActionHelper.GetRecentFriends())
		{
			// A recent contact already in the Friends group is skipped; every other one is added
			// to Recommended.
			var isFriend = false;
			foreach(var relation in this.items[SocialCategory.Friends])
			{
				if(relation.UID == item.RoleId)
				{
					isFriend = true;
					break;
				}
			}
			if(!isFriend)
			{
				this.AddItem( this.items[SocialCategory.Recommended] , new FriendItem(item));
			}
		}

	}
		
	/////////////////////////////////////////////////////////////////////////
	//Initialization
	private void _CreateUIDialog()
	{
		_CreateDlgSocial();

		CreateLineFriendDlg();
	}
	private void _CreateDlgSocial()
	{
		var mDlg = this.CreateDialog<MBDlgBase>(DialogName);
		if (mDlg != null)
		{
			_dlgSocial = mDlg.GetComponent<MBDlgBase>();
		}
	}

	private void _InitUIComponent()
	{
		_InitDlgSocial();

		InitLineFriendDlgComponent();
	}

	private void _InitDlgSocial()
	{
		//Starting initialization
		if (_dlgSocial != null)
		{
			Label_playerName	  	  		= _dlgSocial.GetDlgItem<UILabel>("Label_playerName");
			Input_searchPlayers	  			= _dlgSocial.GetDlgItem<UIInput>("Input_searchPlayers");
			Button_search					= _dlgSocial.GetDlgItem<UIImageButton>("Button_search");

            list_socialCategory = _dlgSocial.GetDlgItem<UIListView>("list_socialCategory");

            list_socialCategory.SetPrefabType<UIGroupItem>("item_socialCategory");
            list_socialCategory.SetPrefabType<UIFriendItem>("item_detail");
		}
	}
	private void _RegisterEvent()
	{
        // On show, every relation, recent contact and a nonzero lover id is gathered once into
        // roleIds for one status query; the default demo character is then kept in demoPlayer for
        // Update to rotate.
        _dlgSocial.EventDialogShow = (_dlgSocial_) =>
            {
                var roleIds = new LongVector();
                roleIds.AddRange(ExtendedEnumerable.ToArray(ExtendedEnumerable.MapTo(FriendActionHelper.GetRelations(), relation => relation.RoleId)));
                foreach (var contact in FriendActionHelper.GetRecentFriends())
                {
                    if (!roleIds.Contains(contact.RoleId))
                        roleIds.Add(contact.RoleId);
                }
                // A value of 0 from LoverId means no lover, so no lover id is queried.
                if (LocalPlayer.GetInstance().LoverId() != 0 && !roleIds.Contains(LocalPlayer.GetInstance().LoverId()))
                    roleIds.Add(LocalPlayer.GetInstance().LoverId());
                FriendActionHelper.QueryRoleStatus(roleIds);

                demoPlayer = DemoBabyManager.GetDefaultDemoBaby();
                DemoBabyManager.ExitDemoBaby();
                RequestSender.SendOpenInterface(13);
            };
        // On hide, focus returns to the main page and the demo player is re-entered at the local
        // player's position and rotation.
        _dlgSocial.EventDialogHide = _dlgSocial_ =>
            {
                FocusHelper.ForceSetFocusType(FocusHelper.FocusType2.MainPage);
                Vector3 pos = LocalPlayer.GetInstance().GetPosition();
                UnityEngine.Quaternion quat = ((SceneNode)LocalPlayer.GetInstance()).GetRotation();
                DemoBabyManager.EnterDemoPlayer(pos, quat);
            };
        // The search click is hooked only when Button_search was found.
        if (Button_search != null)
            UIEventListener.Get(Button_search.gameObject).onClick += OnClickSearch;
		RegisterLineFriendDlgEvent();
	}
    private void OnClickSearch(GameObject go)
    {
        // Searches by the input text; an id the search reports is resolved to name and gender and
        // forwarded to the controller.
        FriendActionHelper.SearchPlayers(Input_searchPlayers.text, id => PlayerQueries.GetNameById(id, (roleID, name, gender) => _controller.ForwardSocialEvent(roleID, gender, name)));
    }

	/////////////////////////////////////////////////////////////////////////
	//Update value
	private void Update()
	{
		// Touch rotation runs only while a demo player with a loaded model exists.
		if(demoPlayer != null && demoPlayer.ModelObject() != null)
		{
			demoPlayer.HandleTouchRotation(0.2f, 0.1f, 0.4f, 0.8f);
		}
	}

	#region General
	private CharacterPresenter demoPlayer;

	/// <summary>
	/// Set in OnPostInit and cleared in OnRelease.
	/// </summary>
	public static UISocialRoot Instance { get; private set; }
	#endregion

	#region Overridable Properties

	public bool Visible { get { return this._dlgSocial.IsShow(); } }
	#endregion

	#region Overridable Voids
	/// <summary>
	/// A zero LoverId empties the Lover group. Otherwise the lover is looked up among relations,
	/// then among friend applications, and if both miss, its info is requested and added when the
	/// callback runs.
	/// </summary>
	internal void OnLoverChanged()
	{
		if(LocalPlayer.GetInstance().LoverId() == 0)
		{
			Clear(this.items[SocialCategory.Lover]);
		}
		else
		{
			var lover = FriendActionHelper.GetRelation(LocalPlayer.GetInstance().LoverId());

			if (lover == null)
			{
				lover = FriendActionHelper.GetApplyFriend(LocalPlayer.GetInstance().LoverId());

				if (lover == null)
				{
					FriendActionHelper.RequestRelationInfo(delegate( SocialPlayer lover_ )
						{
							AddItem(this.items[SocialCategory.Lover] , new FriendItem(lover_));
						});
					return;
				}
			}
			AddItem(this.items[SocialCategory.Lover] , new FriendItem(lover));
		}
	}
	internal void OnAdd( SocialPlayer info )
	{
		// The lover is added to the Lover group in addition to whatever category group it belongs
		// to.
		if ( info.RoleId == LocalPlayer.GetInstance().LoverId() )
			this.AddItem( this.items[SocialCategory.Lover] , new FriendItem( info ) );

		if ( info.HasCategory( SocialCategory.Friends ) )
		{
			// Becoming a friend removes the same role from Recommended before adding it to
			// Friends.
			if ( ExtendedEnumerable.Any<FriendItem>(this.items[SocialCategory.Recommended], i => i.UID == info.RoleId ))
				this.RemoveItem( this.items[SocialCategory.Recommended] , new FriendItem(info) );
			this.AddItem( this.items[SocialCategory.Friends] , new FriendItem( info ) );
		}
		else if ( info.HasCategory( SocialCategory.Blocked ) )
			this.AddItem( this.items[SocialCategory.Blocked] , new FriendItem( info ) );
		else if ( info.HasCategory( SocialCategory.Recommended ) )
			this.AddItem( this.items[SocialCategory.Recommended] , new FriendItem( info ) );

		if ( info.HasCategory( SocialCategory.Applied ) )
			this.AddItem( this.items[SocialCategory.Applied] , new FriendItem( info ) );

		if ( info.HasCategory( SocialCategory.Invited ) )
			this.AddItem( this.items[SocialCategory.Invited] , new FriendItem( info ) );
	}
	internal void OnModify( SocialPlayer info )
	{
		// Removes the role from every group, Lover included, and re-adds it from its current
		// categories, so a changed category moves it.
		foreach ( var g in this.items.Values )
		{
			var item = ExtendedEnumerable.FirstOrDefault<FriendItem>(g, i => i.UID == info.RoleId, null);
			if ( item != null )
				this.RemoveItem( g , item );
		}
		
		this.OnAdd( info );
	}
	internal void OnRemove( SocialPlayer info , SocialCategory oldType )
	{
		this.RemoveItem( this.items[oldType] , new FriendItem( info ) );

		if ( oldType == SocialCategory.Friends )
		{
			// A former friend who is still a recent contact goes back through OnAdd.
			var apply = FriendActionHelper.GetRecentFriend( info.RoleId );
			if ( apply != null )
				this.OnAdd( apply );
		}
	}
	internal void OnAdd( RecentContact info )
	{
		// Only contacts in neither Blocked nor Friends are recommended.
		if ( !ExtendedEnumerable.Any<FriendItem>(this.items[SocialCategory.Blocked], f => f.UID == info.RoleId)
		     && !ExtendedEnumerable.Any<FriendItem>(this.items[SocialCategory.Friends], f => f.UID == info.RoleId) )
			this.AddItem( this.items[SocialCategory.Recommended] , new FriendItem(info) );
	}
	internal void OnModify( RecentContact info )
	{
		this.ModifyItem( this.items[SocialCategory.Recommended] , new FriendItem( info ) );
	}
	internal void OnRemove( RecentContact info )
	{
		this.RemoveItem( this.items[SocialCategory.Recommended] , new FriendItem( info ) );
	}
	internal void OnAddList( SocialCategory type )
	{
		// Rebuilds one group from the current relations having that category bit.
		var g = this.items[type];
		this.Clear( g );
		foreach ( var i in FriendActionHelper.GetRelations() )
		{
			if ( i.HasCategory( type ) )
				this.AddItem( g , new FriendItem( i ) );
		}
	}
	internal void SetImage( int serverID , long roleID , Texture2D texture )
	{
		// Group rows are updated only while the social dialog is shown and the image is for the
		// current server; matching rows are collected first, then refreshed only if their texture
		// changed.
		if ( _dlgSocial.IsShow() && serverID == Game.Instance.CurServerId )
		{
			var taglist = new List<FriendItem>();
			foreach(var ty in this.items.Values)
			{
				foreach(var it in ty)
				{
					if(it.UID == roleID)
						taglist.Add(it);
				}
			}

			foreach(var tag in taglist)
			{
				if(tag.Texture != texture)
				{
					tag.Texture = texture;
					tag.ItemFresh();
				}

			}
		}

		// The role list dialog is updated whenever it is shown, for any server.
		if (  _dlgLineFriendRoleList.IsShow() )
		{
			_dlgLineFriendRoleList.SetHeadImage(serverID, roleID, texture);
		}
	}
	internal void UpdateInfo( SocialPlayerState state )
	{
		foreach ( var g in this.items.Values )
		{
			foreach ( var i in g )
			{
				// Every row with this role, in any group, gets the new status text and is redrawn.
				if ( i.UID == state.RoleId )
				{
					i.ServerInfo = state.Status;
					i.ItemFresh();
				}
			}
		}
	}
	#endregion

}
