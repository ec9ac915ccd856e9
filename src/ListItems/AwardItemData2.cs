/*
 * Holds one award entry for a list row. The item template is looked up once, at construction. A
 * picture display for the award item is created and downloaded in Refresh and destroyed in
 * Release, and a queued task calls the base refresh once the download is done.
 */
namespace ListItems
{
	public class AwardItemData2 : DanceGame.ListItemData {
		
		public Metadata.AwardItem Award;
		public Metadata.IvtrItemTemplate ItemTemplate;
		public ItemDisplay Display;
		private App.Layout.AsyncTask itemDisplayKey;

		public AwardItemData2(Metadata.AwardItem i)
		{
			Award = i;
			ItemTemplate = Metadata.Template.GetValue(Award.itemID) as Metadata.IvtrItemTemplate;
		}

		public void Refresh()
		{
			if(Award != null){
				//if null or another task initial a task icon display
				if(Display == null || Display.ID != Award.itemID)
				{
					if(Display != null)
					{
						Display.DestroyObject();
					}
					Display = new PictureItem(Award.itemID);
				}

				//if not start load
				if(!Display.IsDone){
					Display.StartDownload();
				}

				// The previous key is passed back in and the returned key is stored, so Release
				// can cancel whichever task is current. The first delegate polls IsDone; the
				// second runs base.Refresh once that is true.
				itemDisplayKey = App.Layout.AsyncTask.Enqueue(
					itemDisplayKey,
					Display,
					delegate(object obj) {
						return (obj as ItemDisplay).IsDone;
					},
					delegate(object obj) {
						base.Refresh();
						return true;
					}
				);
			}else{
				if(Display != null){
					Display.DestroyObject();
				}
				Display = null;
			}
		}

		public void Release()
		{
			if(Display != null){
				Display.DestroyObject();
				Display = null;
				App.Layout.AsyncTask.Cancel(itemDisplayKey);
				itemDisplayKey = null;
			}
		}
	}
}
