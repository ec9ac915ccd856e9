using DanceGame;
using ListItems;
using UnityEngine;
using Xunit;

namespace LANRAREL.Tests
{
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

		[Fact]
		public void ControlGroupsResolveNestedPathsAndKeepTheFirstOfAName()
		{
			GameObject root = new GameObject("ctrlgroup_outer");
			UICtrlGroup outer = root.AddComponent<UICtrlGroup>();
			GameObject first = Child(root, "Button_ok");
			Child(root, "Button_ok");
			GameObject inner = Child(root, "ctrlgroup_inner");
			inner.AddComponent<UICtrlGroup>();
			GameObject deep = Child(inner, "Label_title");
			outer.Init("dialog_ui");

			Assert.Same(first, outer.Get("Button_ok"));
			Assert.Same(deep, outer.Get("ctrlgroup_inner/Label_title"));
			// What lies inside a nested group is reached only through that group.
			Assert.Null(outer.Get("Label_title"));
			Assert.Null(outer.Get("ctrlgroup_missing/Label_title"));
		}

		[Fact]
		public void SocialGroupsMatchPlayersByIdAndRefuseDuplicates()
		{
			ItemGroup friends = new ItemGroup(SocialPlayer.SocialCategory.Friends);
			SocialPlayer p1 = new SocialPlayer { RoleId = 11, Name = "a" };
			SocialPlayer p2 = new SocialPlayer { RoleId = 22, Name = "b" };
			Assert.Equal(0, friends.Add(new FriendItem(p1)));
			Assert.Equal(1, friends.Add(new FriendItem(p2)));
			Assert.Equal(-1, friends.Add(new FriendItem(p1)));
			Assert.Equal(2, friends.ItemCount());

			// A fresh row of the same player finds and removes the stored one, giving its position.
			Assert.Equal(1, friends.Index(new FriendItem(new RecentContact { RoleId = 22 })));
			Assert.Equal(0, friends.Remove(new FriendItem(p1)));
			Assert.Equal(-1, friends.Remove(new FriendItem(p1)));
			Assert.Equal(0, friends.Index(new FriendItem(p2)));
		}

		[Fact]
		public void PlatformNamesLoseTheCharactersTheFontsCannotDraw()
		{
			Assert.Equal("ab", C.b("a\U0001F600b"));
			Assert.Equal(string.Empty, C.b("\U0001F600"));
			Assert.Null(C.b(null));
		}

		static GameObject Child(GameObject parent, string name)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent.transform;
			return go;
		}
	}
}
