/*
 * Builds and reads one versioned customize blob that is made of sections. Save writes
 * CurrentVersion and then lets each section append its data in list order, and sends the stream in
 * a PlayerCustomizeDataSet command. Load reads the version and hands the same stream to each
 * section in the same order, so the list order fixes the layout.
 */
using System.Collections.Generic;
using App.Layout;
using LANRAREL;
using LANRAREL.Common;
using Gameplay;

namespace ActivityControllers{
	internal class CustomizeData
	{
		/// <summary>
		/// The order of these Add calls is the order in which sections are written and read.
		/// Reordering them would make saved data unreadable.
		/// </summary>
		private CustomizeData()
		{
			this.sections.Add(global::Gameplay.PlayerGuideManager.Instance());
			this.sections.Add(global::DanceGame.DancePartnerManager.Instance());
			this.sections.Add(global::Activities.TutorialManager.Instance());
		}

		public static CustomizeData Instance
		{
			get
			{
				return CustomizeData.instance;
			}
		}

		public void Load(Octets g)
		{
			OctetsStream octetsStream = new OctetsStream(g);
			// If the stream has no readable uint (for example, empty data), the exception is
			// swallowed and the data is treated as version 1.
			uint num = 1U;
			try
			{
				num = octetsStream.unmarshal_uint();
			}
			catch
			{
			}
			// Data written by a newer version is rejected before any section reads it. Equal or
			// older versions are passed to each section, which decides how to read them.
			if (num > CustomizeData.CurrentVersion)
			{
				DebugLog.LogWarning("Invalid version={0}, current CustomizeDataSe version is {1}", new object[]
				{
					num,
					CustomizeData.CurrentVersion
				});
				return;
			}
			foreach (ICustomizeSection section in this.sections)
			{
				section.UnmarshalData(octetsStream, num);
			}
		}

		public void Save()
		{
			OctetsStream octetsStream = new OctetsStream();
			octetsStream = octetsStream.marshal(CustomizeData.CurrentVersion);
			foreach (ICustomizeSection section in this.sections)
			{
				octetsStream = section.MarshalData(octetsStream);
			}
			ProtocolSender.SendCommand(new PlayerCustomizeDataSet
			{
				customize_data = octetsStream
			});
		}

		private List<ICustomizeSection> sections = new List<ICustomizeSection>();

		private static CustomizeData instance = new CustomizeData();

		public static uint CurrentVersion = 2U;
	}
}
