using System.Collections.Generic;
using System.IO;
using App.Layout;
using Metadata;
using UnityEngine;
using Xunit;

namespace LANRAREL.Tests
{
	[Collection("Engine")]
	public class MbTests
	{
		/// <summary>
		/// A layout record read as the layout file stores it puts its sprite on the object its path
		/// names: the path's first part is the screen root, the rest the object below it.
		/// </summary>
		[Fact]
		public void LayoutRecordPutsItsSpriteOnTheObjectItsPathNames()
		{
			GameObject root = new GameObject("mb_layoutRoot");
			GameObject panel = new GameObject("Panel");
			panel.transform.parent = root.transform;
			GameObject bg = new GameObject("Bg");
			bg.transform.parent = panel.transform;

			MemoryStream stream = new MemoryStream();
			BinaryWriter writer = new BinaryWriter(stream);
			foreach (string s in new[] { "mb_layout", "", "UISprite", "path", "mb_layoutRoot/Panel/Bg", "atlas", "mb_atlas",
				"sprite", "bg_frame", "depth", "3", "pivot", "Center", "color", "4282024191", "type", "Sliced",
				"fillCenter", "1", "fillMount", "1", "fillDir", "Horizontal", "invert", "0", "EndElementInfo", "EndRootInfo" })
				writer.Write(s);
			stream.Position = 0;
			UIInfo info = new UIInfo();
			info.Load(new BinaryReader(stream));
			foreach (ElementInfo element in info.elements)
				UiLoader2.AddElement(info.name, element);
			UiLoader2.ApplyUiToLevel(info.name);

			UISprite sprite = bg.GetComponent<UISprite>();
			Assert.NotNull(sprite);
			Assert.Equal("bg_frame", sprite.spriteName);
			Assert.Equal(3, sprite.depth);
			// 0xFF3A80FF: alpha in the top byte, then red, green and blue.
			Assert.Equal(0x3A / 255f, sprite.color.r, 3);
			Assert.Equal(1f, sprite.color.a, 3);
			Assert.Same(root, UIRootObjectMananger.GetRoot("mb_layout"));

			// A screen the layout file holds nothing for has nothing to download: once its loading
			// ends it counts as loaded, whatever the case of the name it is loaded by.
			System.Collections.IEnumerator load = UiLoader2.LoadLevelCoroutine("MB_Plain", default(Language));
			while (load.MoveNext())
			{
			}
			Assert.True(UiLoader2.IsLoaded("MB_Plain"));
			Assert.Equal(1f, UiLoader2.GetProgress("MB_Plain"));
		}

		/// <summary>
		/// The item class follows the template's kind; equipment shows the icon of its gender,
		/// every other kind the boy icon, and a kind with no class gives no item.
		/// </summary>
		[Fact]
		public void InventoryItemsTakeTheirClassAndIconFromTheTemplate()
		{
			EquipmentTemplate dress = new EquipmentTemplate { id = 1, element_type = ItemType.IT_EQUIP, gender = Gender.Female, boy_icon_name = "boy", girl_icon_name = "girl" };
			IvtrItemTemplate horn = new IvtrItemTemplate { id = 2, element_type = ItemType.IT_HORN, gender = Gender.Female, boy_icon_name = "boy", girl_icon_name = "girl" };
			IvtrItemTemplate face = new IvtrItemTemplate { id = 3, element_type = ItemType.IT_FACE };

			IvtrItem item = IvtrItem.Create(dress, 0, 0, new LANRAREL.Common.Octets());
			Assert.IsType<EquipIvtrItem>(item);
			Assert.Equal("girl", item.IconName);
			Assert.Equal(1, item.Capacity);
			item = IvtrItem.Create(horn, 0, 0, new LANRAREL.Common.Octets());
			Assert.IsType<HornIvtrItem>(item);
			Assert.Equal("boy", item.IconName);
			Assert.Null(IvtrItem.Create(face, 0, 0, new LANRAREL.Common.Octets()));
			Assert.Null(IvtrItem.Create(null, 0, 0, new LANRAREL.Common.Octets()));
		}

		/// <summary>
		/// An object fitted to the screen's height takes the screen's height over the design's on
		/// both axes, and keeps it frame after frame.
		/// </summary>
		[Fact]
		public void AutoResizeFitsTheScreenHeightOnceNotAgainEachFrame()
		{
			FrameLoop.Reset();
			try
			{
				AutoResize fit = new GameObject("mb_fit").AddComponent<AutoResize>();
				fit.style = AutoResize.ResizeStyle.FitHeight;
				for (int i = 0; i < 3; i++)
				{
					FrameLoop.Step();
				}
				float ratio = Screen.height / fit.designSize.y;
				Assert.Equal(ratio, fit.transform.localScale.x, 4);
				Assert.Equal(ratio, fit.transform.localScale.y, 4);
			}
			finally
			{
				FrameLoop.Reset();
			}
		}

		/// <summary>
		/// A long touch note turns its rings while it lives and sets them back to the prefab's
		/// rotations as it is disabled.
		/// </summary>
		[Fact]
		public void LongTouchNoteSetsItsRingsBackWhenDisabled()
		{
			FrameLoop.Reset();
			try
			{
				GameObject camera = new GameObject("mb_camera");
				camera.tag = "MainCamera";
				camera.AddComponent<Camera>();
				GameObject note = new GameObject("mb_longNote");
				Transform rings = new GameObject("LongLifeTimeAeration").transform;
				rings.parent = note.transform;
				Transform inner = new GameObject("In").transform;
				inner.parent = rings;
				Transform outer = new GameObject("Out").transform;
				outer.parent = rings;
				Quaternion prefab = Quaternion.Euler(0f, 0f, 30f);
				inner.localRotation = prefab;
				outer.localRotation = prefab;

				note.AddComponent<MBAutoTranslateLongTouchNote>().MoveTo(Vector3.zero, 0.01f, 1f);
				FrameLoop.Step();
				FrameLoop.Step();
				Assert.False(prefab == inner.localRotation);
				note.SetActive(false);
				Assert.True(prefab == inner.localRotation);
				Assert.True(prefab == outer.localRotation);
			}
			finally
			{
				FrameLoop.Reset();
			}
		}

		/// <summary>
		/// A friend's head texture delivered again to the row that already shows it stays that
		/// row's; one that no row takes is destroyed.
		/// </summary>
		[Fact]
		public void LineFriendListKeepsAHeadTextureItsRowAlreadyShows()
		{
			FrameLoop.Reset();
			try
			{
				SceneObjects.PutUpUICameras();
				GameObject root = new GameObject("dialog_socialLINE");
				root.AddComponent<MBDialog>().Name = "dialog_socialLINE";
				foreach (string button in new[] { "Button_cancel", "Button_up", "Button_down", "Button_search" })
					Child(root, button).AddComponent<UIImageButton>();
				Child(root, "Label_playerName").AddComponent<UILabel>();
				Child(root, "Input_searchPlayers").AddComponent<UIInput>();
				UILinearListView list = Child(root, "list_socialCategory").AddComponent<UILinearListView>();
				UILineFriendListDlg dlg = root.AddComponent<UILineFriendListDlg>();
				dlg.StartOnce();
				dlg.InitUIComponent();
				list.AddItem(new UILineFriendItemData(new ListItems.LineFriendInfo2 { LineId = "line_a" }));
				Texture2D head = new Texture2D(1, 1), stray = new Texture2D(1, 1);

				dlg.SetHeadImage("line_a", head);
				dlg.SetHeadImage("line_a", head);
				dlg.SetHeadImage("line_b", stray);
				FrameLoop.Step();
				Assert.Same(head, ((UILineFriendItemData)list[0].GetItemData()).headImage);
				Assert.True(head != null);
				Assert.True(stray == null);
			}
			finally
			{
				FrameLoop.Reset();
			}
		}

		/// <summary>
		/// A list pressed and held still past its lost-control time keeps the touch while the
		/// button is down: its drag ends once, at the release.
		/// </summary>
		[Fact]
		public void ListHeldStillKeepsItsTouchUntilReleased()
		{
			FrameLoop.Reset();
			try
			{
				GameObject go = Child(new GameObject("mb_listPanel", typeof(UIPanel)), "mb_list");
				go.AddComponent<UILinearListView>();
				UIList list = go.AddComponent<UIList>();
				int finished = 0;
				list.onDragFinished = () => finished++;
				Input.SetKey(KeyCode.Mouse0, true);
				list.OnPress(true);
				for (int i = 0; i < 45; i++)
				{
					FrameLoop.Step();
				}
				Assert.Equal(0, finished);
				Input.SetKey(KeyCode.Mouse0, false);
				list.OnPress(false);
				Assert.Equal(1, finished);
			}
			finally
			{
				FrameLoop.Reset();
			}
		}

		static GameObject Child(GameObject parent, string name)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent.transform;
			return go;
		}

		[Fact]
		public void BinarySearchGivesFirstMatchOrComplementOfInsertionPoint()
		{
			List<int> keys = new List<int> { 1, 3, 3, 5 };
			Assert.Equal(1, keys.BinarySearch(3, k => k));
			Assert.Equal(~3, keys.BinarySearch(4, k => k));
			Assert.Equal(~4, keys.BinarySearch(9, k => k));
			Assert.Equal(~0, new List<int>().BinarySearch(1, k => k));
		}

		[Fact]
		public void VersionsCompareNumericallyPartByPart()
		{
			AutoUpdate update = new AutoUpdate();
			Assert.Equal(AutoUpdate.VersionCompareResult.ServerNewer, update.CompareVersion("1.10", "1.9"));
			Assert.Equal(AutoUpdate.VersionCompareResult.ServerNewer, update.CompareVersion("1.2.3", "1.2"));
			Assert.Equal(AutoUpdate.VersionCompareResult.ServerOlder, update.CompareVersion("1.2", "1.2.1"));
			Assert.Equal(AutoUpdate.VersionCompareResult.Same, update.CompareVersion("2.0", "2.0"));
			Assert.Equal(AutoUpdate.VersionCompareResult.Unparseable, update.CompareVersion("2.x", "2.0"));
		}
	}
}
