/*
 * Holds one music category's data for the category list. Also defines a mediator type whose
 * SelectionChanged delegate the category rows call when their checkbox toggles.
 */
using Gameplay;
using DanceGame;
using ActivityControllers;

namespace ListItems
{
    public class MusicGroupData : ListItemData
    {
		public readonly string GroupName;
		public readonly MusicGroup Category;

		public MusicGroupData(MusicGroup type)
		{
			this.Category = type;
			ChooseMusicController controller = UIControllerManager.GetUIController<ChooseMusicController>("UIChooseMusicController");
			// Uses the choose-music controller's game mode when that controller is registered,
			// otherwise the room's mode. The category enum's integer value indexes that mode's
			// name array.
			this.GroupName = SongLookup.GetCategoryNames(controller != null ? controller.GetGameMode() : RoomState.GetInstance().GetGameMode())[(int)type];
		}
    }

    public class MusicSelectionProxy : ItemMediator
    {
        public SelectionChangedHandler SelectionChanged;

        public delegate void SelectionChangedHandler(ListItemProxy sender, bool IsChoose);
    }
}
