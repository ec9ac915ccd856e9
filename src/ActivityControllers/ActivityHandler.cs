/*
 * Picks one of five shared handler objects by an activity's layout type and lets it drive that
 * activity's detail view. GetHandler stores the activity on the chosen handler, so every caller
 * shares each handler's current activity and the latest call wins. OpenDetail acts on that
 * activity. RefreshDetail and ClearDetail pass it, or null, to the UIActivityRoot, which
 * SetActivityRoot must have set first or they throw.
 */
using Activities;

namespace ActivityControllers
{
    public class ActivityHandler
    {
        private int priority;
        private UIActivityRoot activityRoot;
        private ActivityAward currentActivity;

        public ActivityHandler()
        {
            this.priority = 0;
        }

        /// <summary>
        /// Lets a subclass fix its own priority value, which GetPriority returns; the public
        /// constructor uses 0.
        /// </summary>
        protected ActivityHandler(int type)
        { 
            this.priority = type;
        }

        private static ActivityHandler defaultHandler = new ActivityHandler();
        private static ActivityHandler giftCardHandler = new GiftCardActivity();
        private static ActivityHandler dailySignHandler = new DailySignActivity();
        private static ActivityHandler itemSelectHandler = new ItemSelectActivity();
        private static ActivityHandler shoppingCartHandler = new ShoppingCartActivity();


        /// <summary>
        /// Layout types 1, 2, 4 and 10 pick the matching subclass. Any other value, or a null
        /// activity, falls back to the plain handler, which then holds that activity or null.
        /// Example: layout_type 4 returns itemSelectHandler with g as its current activity.
        /// </summary>
        public static ActivityHandler GetHandler(ActivityAward g)
        {
            ActivityHandler p = defaultHandler;
            if (g != null)
            {
                switch (g.Template.layout_type)
                {
                    case 1: p = giftCardHandler; break;
                    case 2: p = dailySignHandler; break;
                    case 4: p = itemSelectHandler; break;
                    case 10: p = shoppingCartHandler; break;
                }
            }

            if (p != null)
                p.SetCurrentActivity(g);
            return p;
        }

        public void SetActivityRoot(UIActivityRoot g)
        {
            activityRoot = g;
        }

        #region 概览的按钮点击
        public void OpenDetail()
        {
            if (this.GetCurrentActivity() == null)
                return;
            ActivityAward g = this.GetCurrentActivity();
            // detailInterface 1 opens the start-server controller, which gets null if the activity
            // is not a StageProgress. 0 calls ObtainReward(0) at once. Other values do nothing.
            switch (g.Template.detailInterface)
            {
                case 1:
                    StartServerActivityController controller = UIControllerManager.GetUIController<StartServerActivityController>("UIStartServerActivityController");
                    controller.ShowDetail(g as StageProgress);
                    break;
                case 0:
                    g.ObtainReward(0);
                    break;
                default: break;
            }

        }
        #endregion

        public void RefreshDetail()
        {
            activityRoot.RefreshDetail(this.GetCurrentActivity());
        }

        public void ClearDetail()
        {
            activityRoot.RefreshDetail(null);
        }

        public int GetPriority()
        {
            return priority;
        }

        public ActivityAward GetCurrentActivity()
        {
            return currentActivity;
        }

        public void SetCurrentActivity(ActivityAward f)
        {
            currentActivity = f;
        }
    }
}
