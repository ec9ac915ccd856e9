/*
 * Renders one row of the club list and handles its checkbox and button clicks. Each refresh looks
 * up the controller's entry for the row's index, caches the child widgets on first use, then fills
 * rank, name and member details from that entry. The entry's FactionId picks the layout: a
 * non-negative id shows full details, a missing entry or -2 shows a dashed name, and any other
 * negative id shows a dotted name. The FactionId is also copied into the row's item data, so the
 * button handler can fall back on it when the controller has no entry.
 */
using UnityEngine;

public class UIClubListItem : UIListItemBase
{
    private UIImageButton Button_apply;
    private UICheckbox Checkbox_association;
    private UILabel Label_rank;
    private UILabel Label_people;
    private UILabel Label_peopleMax;
    private UILabel Label_peopleSlash;
    private UILabel Label_president;
    private UILabel Label_name;
    private UILabel Label_level;
    private UILabel Label_apply;
    private UILabel Label_waitApprove;
    private UISprite Sprite_rank;

    public UIClubListItem()
    {
    }

    /// <summary>
    /// Caches the child widgets only once, using Button_apply as the marker; the two button labels
    /// are looked up beneath Button_apply, so it has to be found before them.
    /// </summary>
    private void FindCtrl()
    {
        if (this.Button_apply == null)
        {
            this.Button_apply = base.transform.GetComponentNull<UIImageButton>("Button_apply");
            this.Checkbox_association = base.transform.GetComponentNull<UICheckbox>("Checkbox_association");
            this.Label_rank = base.transform.GetComponentNull<UILabel>("Label_rank");
            this.Label_people = base.transform.GetComponentNull<UILabel>("Label_people");
            this.Label_peopleMax = base.transform.GetComponentNull<UILabel>("Label_peopleMax");
            this.Label_peopleSlash = base.transform.GetComponentNull<UILabel>("Label_peopleSlash");
            this.Label_president = base.transform.GetComponentNull<UILabel>("Label_president");
            this.Label_name = base.transform.GetComponentNull<UILabel>("Label_name");
            this.Label_level = base.transform.GetComponentNull<UILabel>("Label_level");
            this.Label_waitApprove = this.Button_apply.transform.GetComponentNull<UILabel>("Label_waiting");
            this.Label_apply = this.Button_apply.transform.GetComponentNull<UILabel>("Label");
            this.Sprite_rank = base.transform.GetComponentNull<UISprite>("Sprite (common_sprite_a51)");
            // Handlers are assigned rather than added, and the guard above keeps this block to one
            // run per item.
            UIEventListener.Get(this.Button_apply.gameObject).onClick = ClickApply;
            UIEventListener.Get(this.Checkbox_association.gameObject).onClick = ClickCheck;
        }
    }

    private void ClickCheck(GameObject go)
    {
        ActivityControllers.ClubController controller = UIControllerManager.GetUIController<ActivityControllers.ClubController>("UIClubMainController");
        controller.SelectClubByIndex(Proxy.GetItemIndex());
    }

    private void ClickApply(GameObject go)
    {
        ActivityControllers.ClubController controller = UIControllerManager.GetUIController<ActivityControllers.ClubController>("UIClubMainController");
        // Prefers the controller's current entry; without one it uses the ClubId last copied into
        // the item data, and only when that id is positive, so a row never filled from an entry
        // does nothing.
        ActivityControllers.ClubController.ClubListEntry entry = controller.GetClubEntry(Proxy.GetItemIndex());
        if (entry != null)
        {
            controller.KickMember(entry.FactionId);
        }
        else if (Proxy.GetItemData() is UIClubMainDlg.AssociationListData && (Proxy.GetItemData() as UIClubMainDlg.AssociationListData).ClubId > 0L)
        {
            controller.KickMember((Proxy.GetItemData() as UIClubMainDlg.AssociationListData).ClubId);
        }
    }

    protected override void OnUpdateItem(DanceGame.ListItemData data)
    {
        if (this.Proxy != null)
        {
            // Does nothing until the item has a proxy; the entry may be null when the controller
            // has nothing for this index.
            ActivityControllers.ClubController controller = UIControllerManager.GetUIController<ActivityControllers.ClubController>("UIClubMainController");
            ActivityControllers.ClubController.ClubListEntry entry = controller.GetClubEntry(this.Proxy.GetItemIndex());
            this.FindCtrl();
            // Indexes 0 to 3 use a sprite and later ones a text label: index 2 gives sprite
            // common_sprite_a53, and index 4 gives the text 5.
            if (base.Proxy.GetItemIndex() > 3)
            {
                this.Label_rank.text = (base.Proxy.GetItemIndex() + 1).ToString();
            }
            else
            {
                this.Sprite_rank.spriteName = "common_sprite_a5" + (base.Proxy.GetItemIndex() + 1);
            }
            // Only one of the two rank widgets stays active, matching the branch above.
            NGUITools.SetActive(this.Label_rank.gameObject, base.Proxy.GetItemIndex() > 3);
            NGUITools.SetActive(this.Sprite_rank.gameObject, base.Proxy.GetItemIndex() <= 3);
            // Detail labels and the button start visible only for an existing entry with a
            // non-negative FactionId; the block below narrows this further.
            NGUITools.SetActive(this.Label_level.gameObject, entry != null && !(entry.FactionId < 0L));
            NGUITools.SetActive(this.Label_people.gameObject, entry != null && !(entry.FactionId < 0L));
            NGUITools.SetActive(this.Label_peopleMax.gameObject, entry != null && !(entry.FactionId < 0L));
            NGUITools.SetActive(this.Label_peopleSlash.gameObject, entry != null && !(entry.FactionId < 0L));
            NGUITools.SetActive(this.Label_president.gameObject, entry != null && !(entry.FactionId < 0L));
            NGUITools.SetActive(this.Button_apply.gameObject, entry != null && !(entry.FactionId < 0L));
            // Stores the entry's id in the item data, which ClickApply reads when the controller
            // later returns no entry for this index.
            if (entry != null)
            {
                (Proxy.GetItemData() as UIClubMainDlg.AssociationListData).ClubId = entry.FactionId;
            }

            if (entry != null && entry.FactionId >= 0L)
            {
                // The checkbox is ticked only on the row of the club the controller reports as
                // current; every other row is reset.
                if (controller.GetCurrentClubId() == entry.FactionId)
                {
                    this.Checkbox_association.isChecked = true;
                }
                else
                {
                    this.Checkbox_association.Reset();
                }

                this.Label_level.text = entry.Level.ToString();
                this.Label_name.text = entry.FactionName;
                this.Label_people.text = entry.Population.ToString();
                this.Label_peopleMax.text = entry.Score.ToString();
                this.Label_president.text = entry.MasterName;
                this.Label_president.color = controller.GetGenderColor(entry.MasterGender);
                // GetApplyEnabled swaps the button caption: true shows Label_waiting and disables
                // the Background, Label and Label_waiting widgets, while false shows Label and
                // enables them.
                NGUITools.SetActive(this.Label_apply.gameObject, !entry.GetApplyEnabled());
                NGUITools.SetActive(this.Label_waitApprove.gameObject, entry.GetApplyEnabled());
                ActivityControllers.UIHelper.SetChildWidgetsEnabled(this.Button_apply.gameObject, !entry.GetApplyEnabled(), new string[] { "Background", "Label", "Label_waiting" });
                // For the current club, the people labels stay visible only if it is the player's
                // club or the player is in a club (IsNotInAnyClub is true for a player in one).
                NGUITools.SetActive(this.Label_people.gameObject, controller.GetCurrentClubId() != entry.FactionId || controller.GetPlayerId() == entry.FactionId || controller.IsNotInAnyClub());
                // Same condition as for Label_people; each people label is set again here after
                // the general visibility step.
                NGUITools.SetActive(this.Label_peopleMax.gameObject, controller.GetCurrentClubId() != entry.FactionId || controller.GetPlayerId() == entry.FactionId || controller.IsNotInAnyClub());
                NGUITools.SetActive(this.Label_peopleSlash.gameObject, controller.GetCurrentClubId() != entry.FactionId || controller.GetPlayerId() == entry.FactionId || controller.IsNotInAnyClub());
                // Overrides the visibility set above: the button shows only on the current club,
                // and only when the player is in no club.
                NGUITools.SetActive(this.Button_apply.gameObject, controller.GetCurrentClubId() == entry.FactionId && !controller.IsNotInAnyClub());
            }
            else if (entry == null || entry.FactionId == -2L)
            {
                // Reached for a null entry or a FactionId of exactly -2; the detail widgets were
                // already hidden above.
                this.Checkbox_association.Reset();
                this.Label_name.text = "----";
            }
            else
            {
                // Any negative FactionId other than -2 ends here.
                this.Checkbox_association.Reset();
                this.Label_name.text = "....";
            }
        }
    }
}
