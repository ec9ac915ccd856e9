/*
 * Maps an activity award's template layout_type to a GroupLayout that drives a UI control group.
 * CreateLayout picks the layout and stores the award on it, and ApplyLayout binds a layout to a
 * UICtrlGroup before Show is called. Layout objects are shared: types 1, 2, 4 and 9 use static
 * instances and types 3, 5, 6, 7, 8 and 10 come from GetInstance, so one object serves every award
 * of its type.
 */
using Metadata;
using UnityEngine;
using Activities;
using ActivityControllers;
namespace ListItems
{
    public abstract class GroupLayout
    {
        private ActivityAward award;
        public abstract void Bind(UICtrlGroup p0);
        public abstract void Show();
        protected GroupLayout()
        {
        }

        private static GroupLayout awardCodeLayout = new AwardCodeLayout();
        private static SignStateGroup signStateGroup = new SignStateGroup();
        private static AccumulatedValueLayout layoutType4 = new AccumulatedValueLayout();
        private static SerialRechargeLayout layoutType9 = new SerialRechargeLayout();
        /// <summary>
        /// Returns null for a missing award or template and for a layout_type outside 1 to 10.
        /// Because the instance is shared, SetConfig overwrites the award seen by anyone already
        /// holding the same layout.
        /// </summary>
        public static GroupLayout CreateLayout(ActivityAward award)
        {
            if (award == null || award.Template == null)
            {
                return null;
            }

            GroupLayout layout = GetLayout(award.Template.layout_type);
            if (layout != null)
            {
                layout.SetConfig(award);
            }

            return layout;
        }

        private static GroupLayout GetLayout(int layoutType)
        {
            GroupLayout layout = null;
            switch (layoutType)
            {
            case 1:
                layout = awardCodeLayout;
                break;
            case 2:
                layout = signStateGroup;
                break;
            case 3:
                layout = InvitationCodeLayout.GetInstance();
                break;
            case 4:
                layout = layoutType4;
                break;
            case 5:
                layout =  SceneAwardLayout.GetInstance();
                break;
            case 6:
                layout =  UpgradeAwardLayout.GetInstance();
                break;
            case 7:
                layout =  RankingListLayout.GetInstance();
                break;
            case 8:
                layout =  DivineTuneLayout.GetInstance();
                break;
            case 9:
                layout = layoutType9;
                break;
            case 10:
                layout = ShoppingCartGroup.GetInstance();
                break;
            }

            return layout;
        }

        /// <summary>
        /// Binds the shared layout for that type to the group; an unknown type does nothing.
        /// </summary>
        public static void ApplyLayout(int layoutType, UICtrlGroup group)
        {
            GroupLayout layout = GetLayout(layoutType);
            if (layout != null)
            {
                layout.Bind(group);
            }
        }

        public ActivityAward GetConfig()
        {
            return award;
        }

        public void SetConfig(ActivityAward value)
        {
            award = value;
        }
    }

    public class AwardCodeLayout : GroupLayout
    {
        private UICtrlGroup group;
        private UIInput codeInput;
        public AwardCodeLayout()
        {
        }

        /// <summary>
        /// Must run before Show, which uses the stored group and input. Assigning onClick replaces
        /// any earlier handler, so binding again does not stack clicks.
        /// </summary>
        public override void Bind(UICtrlGroup ctrlGroup)
        {
            group = ctrlGroup;
            codeInput = ctrlGroup.Get<UIInput>("Input");
            UIEventListener.Get(ctrlGroup.Get("Button_getAward")).onClick = OnAwardClicked;
        }

        public override void Show()
        {
            group.Show(true);
            codeInput.text = string.Empty;
        }
        /// <summary>
        /// Passes the input text exactly as typed, including an empty string, to the activity main
        /// controller's sub-controller.
        /// </summary>
        public void OnAwardClicked(GameObject sender)
        {
            string code = codeInput.text;
            ActivityMainController controller = UIControllerManager.GetUIController<ActivityMainController>("UIActivityMainController");
            controller.SendToSubController(code);
        }
    }

}
