using System.IO;
using System.Linq;
using Metadata;
using Xunit;

namespace LANRAREL.Tests
{
	public class MetaTests
	{
		// A metadata file is records back to back: the factory's type name, then the fields in the
		// record's _Load order.
		static void Str(BinaryWriter w, string s)
		{
			w.Write(s != null);
			if (s != null)
			{
				w.Write(s);
			}
		}

		static void Logo(BinaryWriter w, int id, string url)
		{
			w.Write("Metadata.LogoTemplate");
			w.Write(id);
			Str(w, "logo" + id);
			Str(w, url);
		}

		static void Portrait(BinaryWriter w, string type, int id, string name)
		{
			w.Write(type);
			w.Write(7);
			Str(w, "wave");
			Str(w, null);
			Str(w, null);
			w.Write(id);
			w.Write(5001);
			Str(w, name);
			w.Write(2);
		}

		[Fact]
		public void ConfigFileLoadsRecordsFoundByType()
		{
			MemoryStream ms = new MemoryStream();
			BinaryWriter w = new BinaryWriter(ms);
			w.Write("Metadata.SystemMsgConfig");
			w.Write(true);
			w.Write(2);
			w.Write(true);
			w.Write("Metadata.SystemMsgConfig+SystemMsgItem");
			w.Write(3);
			w.Write(true);
			Str(w, "%reserved1% left");
			w.Write(102);
			w.Write(false);
			Str(w, "messages");
			ms.Position = 0;

			Config.Load(ms);

			Assert.Null(Config.ErrorInfo);
			SystemMsgConfig config = Config.Item<SystemMsgConfig>();
			Assert.Equal("messages", config.name);
			Assert.Null(config.items[1]);
			Assert.Equal(3, Config.GetSystemMsg(102).maxCount);
			Assert.Equal("%reserved1% left", Config.GetSystemMsg(102).text);
			Assert.Null(Config.GetSystemMsg(204));
		}

		[Fact]
		public void TemplatesAreFoundByIdAndByType()
		{
			MemoryStream ms = new MemoryStream();
			BinaryWriter w = new BinaryWriter(ms);
			Portrait(w, "Metadata.BabyPortraitActionTemplate", 910001, "portrait");
			Portrait(w, "Metadata.BabyCradlePortraitActionTemplate", 910002, "cradle");
			Logo(w, 910003, "logo.png");
			ms.Position = 0;

			Template.Load(ms);

			Assert.Null(Template.ErrorInfo);
			Assert.Equal("cradle", Template.GetValue(910002).name);
			Assert.Equal(5001, ((BabyPortraitActionTemplate)Template.GetValue(910001)).ItemID);
			Assert.Equal("logo.png", Template.GetValue<LogoTemplate>(910003).url);
			Assert.Null(Template.GetValue<LogoTemplate>(910001));
			Assert.Null(Template.GetValue(910099));
			Assert.False(Template.TryGetValue(910099, t => Assert.Fail("no record")));
			int[] exact = Template.Items<BabyPortraitActionTemplate>().Select(t => t.id).ToArray();
			int[] all = Template.AllItems<BabyPortraitActionTemplate>().Select(t => t.id).ToArray();
			Assert.Contains(910001, exact);
			Assert.DoesNotContain(910002, exact);
			Assert.Contains(910002, all);
		}

		[Fact]
		public void UnknownRecordTypeStopsTheLoadAndIsReported()
		{
			Assert.Null(SerializeObjectFactory.Create("Metadata.ActivityAds.Ad"));
			Assert.Null(SerializeObjectFactory.Create(null));
			MemoryStream ms = new MemoryStream();
			BinaryWriter w = new BinaryWriter(ms);
			Logo(w, 910011, null);
			w.Write("Metadata.NoSuchTemplate");
			Logo(w, 910012, null);
			ms.Position = 0;
			try
			{
				Template.Load(ms);

				Assert.IsType<InvalidDataException>(Template.ErrorInfo);
				Assert.NotNull(Template.GetValue(910011));
				Assert.Null(Template.GetValue(910012));
			}
			finally
			{
				Template.Load(new MemoryStream());
			}
		}
	}
}
