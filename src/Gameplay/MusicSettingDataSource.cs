using System.Collections.Generic;
using Metadata;

namespace Gameplay
{
	/// <summary>
	/// The songs of each music type, built once from the music templates. Every caller gets the
	/// same list for a type.
	/// </summary>
	public class MusicSettingDataSource
	{
		public static readonly MusicSettingDataSource Default = new MusicSettingDataSource();

		private readonly Dictionary<MusicType, List<MusicInfo>> lists = new Dictionary<MusicType, List<MusicInfo>>();

		public List<MusicInfo> GetWrappedMusicData(MusicType type)
		{
			List<MusicInfo> list;
			if (!lists.TryGetValue(type, out list))
			{
				list = new List<MusicInfo>();
				foreach (MusicTemplate template in Template.Items<MusicTemplate>())
				{
					if (template.type == type)
					{
						list.Add(new MusicInfo(template));
					}
				}
				lists.Add(type, list);
			}
			return list;
		}
	}
}
