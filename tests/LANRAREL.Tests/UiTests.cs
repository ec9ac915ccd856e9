using System.Linq;
using DanceGame;
using UnityEngine;
using Xunit;

namespace LANRAREL.Tests
{
	[Collection("Engine")]
	public class UiTests
	{
		[Fact]
		public void ListRowsKeepTheirIndexesThroughInsertAndRemove()
		{
			UILinearListView list = new GameObject("list_ui").AddComponent<UILinearListView>();
			ListItemData a = new ListItemData(), b = new ListItemData(), c = new ListItemData();
			ListItemProxy rowA = list.AddItem(a);
			list.AddItem(c);
			ListItemProxy rowB = list.InsertItem(b, 1);
			Assert.Equal(3, list.Length);
			Assert.Same(b, list[1].GetItemData());
			Assert.Equal(2, list[2].GetItemIndex());

			// The removed row leaves the list (index -1) and its data forgets it; the rows after it
			// move up one slot.
			list.RemoveAtOnce(0);
			Assert.Equal(-1, rowA.GetItemIndex());
			Assert.Empty(a.GetProxies());
			Assert.Equal(0, rowB.GetItemIndex());
			Assert.Same(c, list[1].GetItemData());
			Assert.Null(list[2]);
		}

		/// <summary>
		/// A dialog finds its controls by name, and what lies in a control group through the group
		/// ("group/child", nested groups alike); the first control of a name wins.
		/// </summary>
		[Fact]
		public void DialogFindsItsControlsThroughTheirGroups()
		{
			FrameLoop.Reset();
			SceneObjects.PutUpUICameras();
			GameObject root = new GameObject("dialog_ui");
			root.AddComponent<MBDialog>().Name = "dialog_ui";
			GameObject first = Child(root, "Button_ok");
			Child(root, "Button_ok");
			GameObject inner = Child(Child(root, "Sprite_bg"), "ctrlgroup_inner");
			inner.AddComponent<UICtrlGroup>();
			GameObject deep = Child(Child(inner, "ctrlgroup_deep"), "Label_title");
			deep.transform.parent.gameObject.AddComponent<UICtrlGroup>();
			MBDlgBase dlg = root.AddComponent<MBDlgBase>();
			dlg.StartOnce();

			Assert.Same(first, dlg.GetDlgItem("Button_ok"));
			Assert.Same(deep, dlg.GetDlgItem("ctrlgroup_inner/ctrlgroup_deep/Label_title"));
			// What lies inside a group is reached only through that group.
			Assert.Null(dlg.GetDlgItem("Label_title"));
			Assert.Null(dlg.GetDlgItem("ctrlgroup_inner/Label_title"));
			Assert.Null(dlg.GetDlgItem("ctrlgroup_missing/Label_title"));
		}

		/// <summary>
		/// The gender dialog opens on the box of the gender it is given (0 the boy, 1 the girl), and
		/// its confirm with nothing changed passes that gender back.
		/// </summary>
		[Fact]
		public void GenderDialogOpensOnTheCurrentGenderAndConfirmsItUnchanged()
		{
			HandOnTests.Boot(false);
			GameObject dialog = SceneObjects.Dialog(new GameObject("UIBabyInfoRoot"), UIChangeSex.DialogName, typeof(UILabel),
				"Label_message", typeof(UIImageButton), "Button_confirm", "Button_cancel", typeof(UICheckbox), "checkbox_boy", "checkbox_girl");
			UICheckbox boy = dialog.transform.Find("checkbox_boy").GetComponent<UICheckbox>();
			UICheckbox girl = dialog.transform.Find("checkbox_girl").GetComponent<UICheckbox>();
			UIChangeSex sex = dialog.AddComponent<UIChangeSex>();
			sex.StartOnce();
			foreach (int gender in new[] { 0, 1 })
			{
				int picked = -1;
				sex.UpdateUI(gender, chosen => picked = chosen);
				sex.Show(true);
				Assert.Equal(gender == 0, boy.isChecked);
				Assert.Equal(gender == 1, girl.isChecked);
				dialog.transform.Find("Button_confirm").SendMessage("OnClick");
				Assert.Equal(gender, picked);
			}
		}

		/// <summary>
		/// In the hall, the master of a club just created, with the club screen the start puts up:
		/// the club's application list badges the main dialog's manage button and the manage list's
		/// application row with the count of the applications, none at first.
		/// </summary>
		[Fact]
		public void ClubManageButtonsShowThePendingApplicationCount()
		{
			HandOnTests.Start();
			System.Net.Sockets.Socket server = HandOnTests.LogIn();
			HandOnTests.SelectRole(101);
			HandOnTests.EnterHall();
			Activities.PlayerIdMapper clubs = Activities.PlayerIdMapper.GetInstance();
			try
			{
				HandOnTests.Receive(new FactionCreate_Re { factionid = 7, factionname = new Common.Octets("Stars"), factionsimplename = new Common.Octets("S") });
				ListItems.UIControllerProvider.GetClubMain().ToggleMain(true);
				MBDlgBase main = DialogManager.FindDialog("dialog_association");
				GameObject badge = main.GetDlgItem("Button_manage").transform.Find("applyNumber").gameObject;
				main.GetDlgItem("Button_manage").SendMessage("OnClick");
				UIListView list = DialogManager.FindDialog("dialog_managebuttonlist").GetDlgItem<UIListView>("list_manageButton");
				UIClubManageDlg.ManageOperationItem apply = Enumerable.Range(0, list.Length)
					.Select(i => list[i].GetItemData() as UIClubManageDlg.ManageOperationItem)
					.Single(item => item.Operation == Metadata.ClubManageOperation.ManageApply);
				Assert.False(badge.activeSelf);
				Assert.Equal(0, apply.NumberSource());

				FactionEx_Re applies = new FactionEx_Re();
				applies.apply_vec.Add(new Rpcdata.GFactionApply { roleid = 102, rolename = new Common.Octets("friend") });
				applies.apply_vec.Add(new Rpcdata.GFactionApply { roleid = 103, rolename = new Common.Octets("other") });
				HandOnTests.Receive(applies);
				Assert.True(badge.activeSelf);
				Assert.Equal("2", badge.transform.Find("Label_number").GetComponent<UILabel>().text);
				Assert.Equal(2, apply.NumberSource());
			}
			finally
			{
				HandOnTests.LogOut(server);
				clubs.Reset();
				FrameLoop.Reset();
			}
		}

		static GameObject Child(GameObject parent, string name)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent.transform;
			return go;
		}
	}
}
