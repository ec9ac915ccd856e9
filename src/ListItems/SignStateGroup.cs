using Activities;

namespace ListItems
{
	/// <summary>
	/// The daily sign-in layout: the group's day list shows one DayToSignUI cell a sign day, and
	/// the cells read the activity back through GetSignActivity().
	/// </summary>
	public class SignStateGroup : GroupLayout
	{
		private UICtrlGroup group;
		private UIListView dayList;

		public DailySignActivity GetSignActivity()
		{
			return GetConfig() as DailySignActivity;
		}

		public override void Bind(UICtrlGroup ctrlGroup)
		{
			group = ctrlGroup;
			// The group's dialog is hidden once made, before its root binds the layouts.
			UIListView[] lists = ctrlGroup.GetComponentsInChildren<UIListView>(true);
			dayList = lists.Length > 0 ? lists[0] : null;
			if (dayList != null)
			{
				dayList.SetPrefabType<DayToSignUI>("item_day");
				dayList.DefaultItemType = "item_day";
				dayList.Controller = this;
			}
		}

		public override void Show()
		{
			group.Show(true);
			RefreshSignState();
		}

		public void RefreshSignState()
		{
			DailySignActivity activity = GetSignActivity();
			if (dayList == null || activity == null)
			{
				return;
			}
			dayList.RemoveAll();
			foreach (DailySignActivity.DailySignDay day in activity.GetSignDays())
			{
				dayList.AddItem(day);
			}
		}
	}
}
