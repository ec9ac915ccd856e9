/*
 * Runs the invite dialog, where the player picks roles from server-paged remote lists or from the
 * local friend list. OpenInviteType resets the selection callback, rebuilds tab and gender
 * visibility for the list type and picks default filters. Once the UI is delivered, it pushes the
 * filters and strings and fetches page 1. Tab and gender changes refresh the page. Remote pages
 * arrive through OnInviteRoleListReceived, which drops replies that no longer match the current
 * filters. NotifySelection passes the picked roles to RoleSelected and hides the root.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace ActivityControllers
{
	// 邀请界面的Controller。
	public class InviteController : ListItems.ControllerBase {
		private static Metadata.InviteConfig inviteConfig = null;
		private Metadata.Gender genderFilter = Metadata.Gender.Both;
		public enum InviteTab { // 标签页定义。
			Remote = 0,
			Local = 1,
			Reserved = 2,
		}

		public delegate void RoleSelectedHandler(long[] roleIds, string[] roleNames);
		private InviteController.InviteTab currentTab;
		private Dictionary<InviteController.InviteTab, bool> tabVisibility = new Dictionary<InviteController.InviteTab, bool>();
		private Dictionary<Metadata.Gender, bool> genderVisibility = new Dictionary<Metadata.Gender, bool>();
		private int currentPage = 1; // 目前的页码
		private readonly int pageSize = 10; // 每次可以请求的数量
		private InviteListType inviteType;
		private UIInviteRoot inviteRoot = null;

		public RoleSelectedHandler RoleSelected;
		private bool multiSelect = true;

		public InviteController(string name) : base( name ) {
			SetIsOpen(false);
			// Registers OnInviteRoleListReceived with the message bus under this controller's
			// name.
			DanceGame.MessageBus.Register( name, 602, 3000, new DanceGame.MessageBus.ProtocolHandler( OnInviteRoleListReceived ) );
		}

		private bool IsTabVisible(InviteController.InviteTab tab)  // 检查是否可见。
		{
			// Only list type d hides a tab, and that tab is Remote; every other type shows both
			// tabs.
			switch(this.inviteType)
			{
			case InviteListType.d:
				if(tab == InviteController.InviteTab.Remote)
					return false;
				break;
			}
			return true;
		}

		private bool IsGenderVisible(Metadata.Gender gender) 
		{
			return true ;
		}

		/// <summary>
		/// 发送邀请页码的请求
		/// </summary>
		/// <param name="page"></param>
		private void FetchPage(int page) {
			currentPage = page;
			UnityEngine.Debug.Log( "Fetch page:" + page + ";tab:" + currentTab.ToString() + ";gender:" + genderFilter.ToString() + ";type:" + this.inviteType);
			switch(currentTab) {
			case InviteController.InviteTab.Remote:
				// Rows are requested as an inclusive range of pageSize: page 1 asks for 0 to 9,
				// page 2 for 10 to 19.
				DanceGame.RequestSender.SendInviteRoleList((sbyte)(int)this.genderFilter, 10, (currentPage - 1) * this.pageSize, currentPage * this.pageSize - 1, this.inviteType);
				break;
			case InviteController.InviteTab.Local:
				// Local roles come straight from the friend list, with no server request.
				ShowLocalRoles();
				break;
			}
		}

		public override System.Collections.IEnumerator CreateRoutine()
		{
			return DanceGame.DialogManager.Instance().EnsureUI( typeof( UIInviteRoot ) );
		}

		public void SetInviteRoot(UIInviteRoot root) {
			this.inviteRoot = root;
			if(this.inviteRoot == null)	{
				// Ready follows whether a root is set, so a null root marks the controller as not
				// ready.
				this.Ready = false;
			}else{
				this.Ready = true;
			}
		}

		/// <summary>
		/// Switches to the Remote tab, pushes the filters and fetches again; Name does the same for
		/// the Local tab.
		/// </summary>
		public void StartRoutine() {
			if(currentTab != InviteController.InviteTab.Remote)
				currentTab = InviteController.InviteTab.Remote;
			UpdateFilters() ;
			RefreshPage() ;
		}

		public void Name() {
			if(currentTab != InviteController.InviteTab.Local)
				currentTab = InviteController.InviteTab.Local;
			UpdateFilters() ;
			RefreshPage();
		}

		public void SetGenderFilter(Metadata.Gender gender) {
			genderFilter = gender;
			UpdateFilters() ;
			RefreshPage();
		}

		public void NotifySelection(long[] roleIds, string[] roleNames) {
			if (RoleSelected != null)
			{
				RoleSelected(roleIds, roleNames);
			}
			inviteRoot.Show( false );
		}

		private void SelectDefaultFilters() {
			currentTab = InviteController.InviteTab.Remote;
			// Scans Remote, then Local, for the first visible tab. Reserved is never picked, and
			// Remote is kept if neither tab is visible.
			for(int i = 0; i < 2; i++) {  // 找到第一个可见的标签。
				if(tabVisibility[(InviteController.InviteTab)i]) {
					currentTab = (InviteController.InviteTab)i;
					break;
				}
			}
			genderFilter = Metadata.Gender.Both;  // 默认选择“ALL”标签。
			// With Both hidden, Male is chosen if it is visible; otherwise Female is chosen.
			if(!genderVisibility[Metadata.Gender.Both]) {  // 如果不可见，就找到第一个可见的标签。
				if(genderVisibility[Metadata.Gender.Male])
					genderFilter = Metadata.Gender.Male;
				else
					genderFilter = Metadata.Gender.Female;
			}
		}

		/// <summary>
		/// UIInviteRoot中设置当前标签页
		/// </summary>
		private void UpdateFilters() {
			if(this.inviteRoot != null) {
				this.inviteRoot.SetFilterType(genderFilter, currentTab);
				foreach(var v in genderVisibility) {
					this.inviteRoot.SetFilterVisible(v.Key, v.Value);
				}
				foreach(var v in tabVisibility) {
					this.inviteRoot.SetFilterVisible(v.Key, v.Value);
				}
			}
		}

		public void OpenForType(InviteListType listType)
		{
			OpenInviteType(listType , true);
		}

		public void OpenInviteType(InviteListType listType , bool bSel){
			InviteListType type = listType;

			// Earlier subscribers are dropped here, so callers set RoleSelected after opening.
			RoleSelected = null;
			multiSelect = bSel;
			inviteType = type;			
			genderVisibility.Clear();
			tabVisibility.Clear();
			// Gender values 0 to 2 get visibility entries, but tabs only get 0 and 1, so Reserved
			// has no entry.
			for(int i = 0; i <= 2; i++) {
				genderVisibility.Add((Metadata.Gender)i, this.IsGenderVisible((Metadata.Gender)i));
			}
			for(int i = 0; i < 2; i++) {
				tabVisibility.Add((InviteController.InviteTab)i, this.IsTabVisible((InviteController.InviteTab)i));
			}
			SelectDefaultFilters();
			DanceGame.DialogManager.Instance().GetUI(typeof(UIInviteRoot), (comp) => {// 打开界面。
				this.inviteRoot.Show(true);
				this.UpdateFilters();
				this.inviteRoot.EnableMutiSelect(multiSelect);
				// The title strings are picked by the list type's integer value.
				Metadata.InviteTitleConfig itc = Metadata.Config.Item<Metadata.InviteString>().configs[(int)type];
				this.inviteRoot.SetStrings(itc);
				RefreshPage();
			});
		}

		/// <summary>
		/// 发送邀请页面请求
		/// </summary>
		public void RefreshPage() {
			// Page 1 is fetched only while GetIsOpen is false, which is how the constructor leaves
			// it.
			if(GetIsOpen() == false)
				FetchPage(1);  // 好友信息不是一下返回那么多，现在从第一页开始请求。
		}

		/// <summary>
		/// 开放邀请功能.
		/// </summary>
		public static bool CanInvite() {
			// In the editor, inviting is always allowed. Elsewhere, every task in tasksNeedFinish
			// must be completed, and a null task list adds no requirement. The config is cached in
			// a static field after the first load.
			if(UnityEngine.Application.isEditor)
				return true;
			if(inviteConfig == null)
				inviteConfig = Metadata.Config.Item<Metadata.InviteConfig>();
			if(inviteConfig == null || global::Gameplay.TaskManager.GetInstance().GetCompletedTasks() == null)
				return false;
			if(inviteConfig.tasksNeedFinish != null)
				foreach(var v in inviteConfig.tasksNeedFinish)
					if(!global::Gameplay.TaskManager.GetInstance().GetCompletedTasks().ContainsKey(v))
						return false;
			return true;
		}

		private void ShowLocalRoles() {
			if(inviteRoot != null) {
				List<InviteRoleEntry> ls = new List<InviteRoleEntry>();
				foreach(var v in global::ListItems.FriendActionHelper.GetFriendList()) {
					// A friend's Job value is compared with the gender filter, and Both admits
					// every friend.
					if(v.Job == (int)genderFilter || genderFilter == Metadata.Gender.Both) {
						// Offline friends are listed only for types b, c and d; other types show
						// only online friends.
						if(v.IsOnline || this.inviteType == InviteListType.b || this.inviteType == InviteListType.d || this.inviteType == InviteListType.c) {
							ls.Add(new InviteRoleEntry() {
								Gender = (Metadata.Gender)v.Job,
								Level = v.Level,
								IsOnline = v.IsOnline,
								Name = v.Name,
								RoleId = v.RoleId,
							});
						}
					}
				}
				inviteRoot.SetRoleList(ls.ToArray());
			}
		}

		private bool OnInviteRoleListReceived(LANRAREL.IO.Protocol protocol) {

			if(inviteRoot != null) {
				LANRAREL.InviteRoleList_Re re = protocol as LANRAREL.InviteRoleList_Re;
				// A reply is used only when its invite type and gender match the current ones and
				// Remote is the current tab. Replies to an earlier filter are therefore dropped,
				// and false is returned.
				if((sbyte)this.inviteType == re.invite_type && re.gender == (sbyte)this.genderFilter && this.currentTab == InviteController.InviteTab.Remote) {
					InviteRoleEntry[] entries = new InviteRoleEntry[re.invite_role_list.Count]; 
					for(int i = 0; i < re.invite_role_list.Count; i++) {
						entries[i] = new InviteRoleEntry();
						LANRAREL.Rpcdata.InviteRoleInfo info = re.invite_role_list[i];
						entries[i].Gender = (Metadata.Gender)info.gender;
						entries[i].Level = info.level;
						entries[i].Name = info.name.getString();
						entries[i].RoleId = info.roleid;
						// Every remote entry is marked online.
						entries[i].IsOnline = true;
					}
					inviteRoot.SetRoleList(entries);
					return true;
				}
			}
			return false;
		}


		private bool isOpen = false;
		public bool GetIsOpen() {
			return this.isOpen;
		}
		public void SetIsOpen(bool value) {
			this.isOpen = value;
		}
	}
}
