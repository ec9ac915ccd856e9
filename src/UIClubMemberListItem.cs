/*
 * Renders one club member row with title, name, level, total contribution and rank, and opens the
 * controller's member menu when the player button is clicked. Controls are looked up lazily on the
 * first update. The click handler reads the row's current data from the proxy each time, so it
 * follows whatever member a recycled row now shows.
 */
using UnityEngine;
using Metadata;
using DanceGame;
using ActivityControllers;
using ListItems;
using Gameplay;
using App.Layout;

public class UIClubMemberListItem : UIListItemBase
{
    private UIImageButton Button_player;
    private UILabel Label_rank;
    private UILabel Label_position;
    private UILabel Label_name;
    private UILabel Label_level;
    private UILabel Label_contribute;
    private UISprite Sprite_rank;

    public UIClubMemberListItem()
    {
    }

    private void FindCtrl()
    {
        // Label_name serves as the already-initialised check, so the lookups and the handler
        // assignment run once per row.
        if (Label_name == null)
        {
            Button_player = ExtendedGameObject.GetComponentNull<UIImageButton>(this.transform, "Button_player");
            Label_position = ExtendedGameObject.GetComponentNull<UILabel>(this.transform, "Label_position");
            Label_name = ExtendedGameObject.GetComponentNull<UILabel>(this.transform, "Label_name");
            Label_level = ExtendedGameObject.GetComponentNull<UILabel>(this.transform, "Label_level");
            Label_contribute = ExtendedGameObject.GetComponentNull<UILabel>(this.transform, "Label_contribute");
            Sprite_rank = ExtendedGameObject.GetComponentNull<UISprite>(this.transform, "Button_player/Sprite (common_sprite_a54)");
            Label_rank = ExtendedGameObject.GetComponentNull<UILabel>(this.transform, "Label_rank");

            UIEventListener.Get(Button_player.gameObject).onClick = delegate(GameObject go)
            { 
                ClubController.ClubMember item = Proxy.GetItemData() as ClubController.ClubMember;
                if (item != null)
                {
                    ClubController controller = UIControllerManager.GetUIController<ClubController>("UIClubMainController");
                    controller.OpenMemberMenu(item);
                }
            };
        }
    }

	protected override void OnUpdateItem(ListItemData d)
	{
		ClubController.ClubMember _memberListItem = d as ClubController.ClubMember;

		if (_memberListItem != null)
		{
            ClubController controller = UIControllerManager.GetUIController<ClubController>("UIClubMainController");
            FindCtrl();
			Label_position.text = _memberListItem.TitleName;
			Label_name.text = _memberListItem.RoleName;
            Label_name.color = controller.GetGenderColor(_memberListItem.Gender);

			Label_contribute.text = _memberListItem.ContributionTotal.ToString();
			Label_level.text = _memberListItem.Level.ToString();

			// Rank comes from the list position. Positions 0 to 3 use a sprite named
			// common_sprite_a5 plus the one-based rank, so index 2 gives common_sprite_a53. Later
			// positions show the number, so index 4 shows 5. The two SetActive calls below use the
			// same split, so only one of the label and the sprite is visible.
			if (Proxy.GetItemIndex() > 3)
			{
				Label_rank.text = (Proxy.GetItemIndex() + 1).ToString();
			}
			else
			{
				Sprite_rank.spriteName = "common_sprite_a5" + (Proxy.GetItemIndex() + 1);
			}

			NGUITools.SetActive(Label_rank.gameObject, Proxy.GetItemIndex() + 1 > 4);
			NGUITools.SetActive(Sprite_rank.gameObject, Proxy.GetItemIndex() + 1 <= 4);
		}
	}
}
