using System;
using System.IO;
using Metadata;
using UnityEngine;
using Xunit;

namespace LANRAREL.Tests
{
	[Collection("Engine")]
	public class MetaTests
	{
		// A metadata file is records back to back: the factory's type name, then the fields in the
		// record's _Load order.
		static void Logo(BinaryWriter w, int id, string url)
		{
			w.Write("Metadata.LogoTemplate");
			w.Write(id);
			w.Write(false);
			w.Write(url != null);
			if (url != null)
			{
				w.Write(url);
			}
		}

		static MemoryStream UnknownRecord()
		{
			MemoryStream ms = new MemoryStream();
			new BinaryWriter(ms).Write("Metadata.NoSuchRecord");
			ms.Position = 0;
			return ms;
		}

		/// <summary>
		/// The shipped metadata files come through the download queue in the boot object's own
		/// start: both loads run and succeed (each clears the error a bad load left), and the role
		/// creation record is read back with its two patterns.
		/// </summary>
		[Fact]
		public void ShippedMetadata_LoadsThroughTheDownloadQueue()
		{
			string root = AppContext.BaseDirectory;
			while (!File.Exists(Path.Combine(root, "LANRAREL.sln")))
			{
				root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
			}
			string dataRoot = Path.Combine(Path.GetTempPath(), "lanrarel-meta-" + Guid.NewGuid().ToString("N"));
			string metadata = Path.Combine(dataRoot, "Data", "StreamingAssets", "TouchRes", "metadata");
			Directory.CreateDirectory(metadata);
			foreach (string file in Directory.GetFiles(Path.Combine(root, "Host", "Data", "StreamingAssets", "TouchRes", "metadata")))
			{
				File.Copy(file, Path.Combine(metadata, Path.GetFileName(file)));
			}
			Config.Load(UnknownRecord());
			Template.Load(UnknownRecord());
			Assert.NotNull(Config.ErrorInfo);
			Assert.NotNull(Template.ErrorInfo);
			RoleCreateConfig before = Config.Item<RoleCreateConfig>();
			try
			{
				FrameLoop.DataRoot = dataRoot;
				Game.CurProgress = 0f;
				HandOnTests.Boot(true);
				Assert.True(FrameLoop.RunUntil(() => Gameplay.WorldBase.Current() is Gameplay.LoginWorldState, 300));

				Assert.Null(Config.ErrorInfo);
				Assert.Null(Template.ErrorInfo);
				RoleCreateConfig loaded = Config.Item<RoleCreateConfig>();
				Assert.NotSame(before, loaded);
				Assert.Equal(new[] { Gender.Male, Gender.Female }, Array.ConvertAll(loaded.patterns, p => p.gender));
			}
			finally
			{
				FrameLoop.Reset();
				Directory.Delete(dataRoot, true);
			}
		}

		/// <summary>
		/// Templates go by id: a later record with the same id replaces the earlier one. An unknown
		/// type name stops the load with InvalidDataException kept in ErrorInfo; the records before
		/// it stay, those after it are not read, and the next load that succeeds clears the error.
		/// </summary>
		[Fact]
		public void TemplateLoad_LaterIdReplaces_UnknownTypeStopsAndIsReported()
		{
			MemoryStream ms = new MemoryStream();
			BinaryWriter w = new BinaryWriter(ms);
			Logo(w, 910011, "a.png");
			Logo(w, 910011, "b.png");
			Logo(w, 910012, null);
			w.Write("Metadata.NoSuchTemplate");
			Logo(w, 910013, null);
			ms.Position = 0;
			try
			{
				Template.Load(ms);

				Assert.IsType<InvalidDataException>(Template.ErrorInfo);
				Assert.Equal("b.png", Template.GetValue<LogoTemplate>(910011).url);
				Assert.NotNull(Template.GetValue(910012));
				Assert.Null(Template.GetValue(910013));
			}
			finally
			{
				Template.Load(new MemoryStream());
			}
			Assert.Null(Template.ErrorInfo);
		}
	}
}
