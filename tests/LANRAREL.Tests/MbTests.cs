using System.Collections.Generic;
using App.Layout;
using UnityEngine;
using Xunit;

namespace LANRAREL.Tests
{
	[Collection("Engine")]
	public class MbTests
	{
		[Fact]
		public void DownloadCacheDropsTheLeastRecentlyUsedEntryNotInUse()
		{
			lib.LRUCache cache = new lib.LRUCache(2);
			CachedBundle a = new CachedBundle(null, "mb/a.unity3d", false);
			CachedBundle b = new CachedBundle(null, "mb/b.unity3d", false);
			CachedBundle c = new CachedBundle(null, "mb/c.unity3d", false);
			cache.SetDefault("a", () => a);
			cache.SetDefault("b", () => b);
			Assert.Same(a, cache.Get("a"));
			Assert.Same(b, cache.SetDefault("b", () => c));

			// b was used last, so a is the oldest; a download in use is never dropped.
			a.AddRef();
			cache.SetDefault("c", () => c);
			Assert.Same(a, cache.Get("a"));
			Assert.Null(cache.Get("b"));
			Assert.Same(c, cache.Get("c"));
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

		[Fact]
		public void LayoutPathsSplitAtTheRootAndBundlesGiveTheirName()
		{
			Assert.Equal("Root", NameFormatter.GetUiParentPath("Root/Panel/Bg"));
			Assert.Equal("Panel/Bg", NameFormatter.GetChildName("Root/Panel/Bg"));
			Assert.Equal("UIlogin", NameFormatter.GetResNameWithoutBundle("interfaces/UIlogin.unity3d"));
			Assert.Equal("orig", NameFormatter.GetVariant("textures/hair_orig.unity3d"));
		}

		[Fact]
		public void PooledEffectIsHiddenAndHandedOutAgain()
		{
			GameObject prefab = new GameObject("mb_effect");
			new GameObject("mb_part").transform.parent = prefab.transform;
			EffectPool pool = EffectPool.Create(prefab);
			Assert.Same(pool, EffectPool.a(prefab));

			GameObject shown = pool.Create(null);
			shown.transform.GetChild(0).gameObject.SetActive(false);
			shown.DestroyByPool();
			Assert.False(shown.activeSelf);

			GameObject again = pool.Pop(go => go.name = "reused");
			Assert.Same(shown, again);
			Assert.Equal("reused", again.name);
			Assert.True(again.transform.GetChild(0).gameObject.activeSelf);
			pool.Free();
		}

		[Fact]
		public void FocusListenersHearOnlyChanges()
		{
			int heard = 0;
			System.Action listener = () => heard++;
			FocusHelper.ForceSetFocusType(FocusHelper.FocusType2.Default);
			FocusHelper.onFocusTypeChanged += listener;
			FocusHelper.ForceSetFocusType(FocusHelper.FocusType2.Ui);
			FocusHelper.ForceSetFocusType(FocusHelper.FocusType2.Dialog);
			FocusHelper.ForceSetFocusType(FocusHelper.FocusType2.World);
			FocusHelper.onFocusTypeChanged -= listener;
			Assert.Equal(2, heard);
			Assert.Equal(FocusHelper.FocusType2.b, FocusHelper.FocusType);
		}

		[Fact]
		public void EnumerableHelpersKeepOrderAndDefaults()
		{
			int[] scores = { 5, 7, 5, 9 };
			string[] names = { "a", "b", "c", "d" };
			int[] byScore = new[] { 0, 1, 2, 3 }.OrderBy(i => -scores[i]).ToArray();
			Assert.Equal(new[] { 3, 1, 0, 2 }, byScore);
			Assert.Equal(0, new[] { 0, 2 }.Max(i => scores[i]));
			Assert.Equal("-", ExtendedEnumerable.FirstOrDefault(names, n => n == "x", "-"));
			ExtendedEnumerable.ForEach<string>(null, n => Assert.Fail(n));
			Assert.Equal("b-c", ExtendedString.Join("-", names.Filter(n => n == "b" || n == "c")));
			Assert.True("0123".IsNumber());
			Assert.False("-1".IsNumber());
			Assert.False("".IsNumber());
		}

		[Fact]
		public void ResizeLeavesTheGivenArrayAndGetIsSafeOutside()
		{
			int[] slots = { 1, 2, 3 };
			int[] grown = ExtendedArray.Resize(slots, 4);
			Assert.Equal(new[] { 1, 2, 3 }, slots);
			Assert.Equal(new[] { 1, 2, 3, 0 }, grown);
			Assert.Equal(0, slots.Get(3));
			Assert.Equal(0, ExtendedArray.Get<int>(null, 0));
		}

		[Fact]
		public void PackedColourRoundTripsAndRgbIsOpaque()
		{
			Color c = new Color(0.2f, 0.6f, 0.8f, 0.4f);
			Color back = ExtendedColor.ToInt32(c).ToColor4();
			Assert.Equal(c.r, back.r, 2);
			Assert.Equal(c.a, back.a, 2);
			Color rgb = ((uint)0x7F3399CC).ToColor3();
			Assert.Equal(1f, rgb.a);
			Assert.Equal(0.6f, rgb.g, 3);
		}

		[Fact]
		public void FlingMovesAFixedDistanceWhateverTheFrameRate()
		{
			Vector3 fast = new Vector3(90f, 0f, 0f);
			Vector3 slow = fast;
			float movedFast = 0f;
			float movedSlow = 0f;
			for (int i = 0; i < 120; ++i)
				movedFast += BoundsUtility.SpringDampen(ref fast, 9f, 1f / 60f).x;
			for (int i = 0; i < 60; ++i)
				movedSlow += BoundsUtility.SpringDampen(ref slow, 9f, 1f / 30f).x;
			Assert.Equal(movedFast, movedSlow, 3);
			Assert.Equal(fast.x, slow.x, 3);
			Assert.Equal(10f, movedFast, 2);
		}
	}
}
