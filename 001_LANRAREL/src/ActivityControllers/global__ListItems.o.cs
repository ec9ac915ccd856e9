using Gameplay;

namespace ActivityControllers
{
    public class DailySignActivity : ActivityHandler
    {
        public DailySignActivity() { }

        #region 补签
        /// <summary>
        /// These hide the base methods rather than override them, so they only run when called
        /// through a DailySignActivity reference.
        /// </summary>
        public new void OpenDetail()
        {
            Activities.DailySignActivity activity = this.GetCurrentActivity() as Activities.DailySignActivity;
            if (activity != null && activity.InfoId() > 0)
            {
                HiddenBuyController s = UIControllerManager.GetUIController<HiddenBuyController>("UIHiddenBuyController");
                // The info id is passed both as the count limit and as the default count for the
                // re-sign purchase.
                s.OpenBuy((this.GetCurrentActivity().Template as Metadata.DailySignActivityTemplate).resign_item,
                    (this.GetCurrentActivity().Template as Metadata.DailySignActivityTemplate).resign_item_count,
                    1,
                    activity.InfoId(),activity.InfoId(),
                    OnResignPurchased,
                     Metadata.Config.Item<Metadata.HiddenShopBuyConfig>().resign);
            }
        }

        private void OnResignPurchased(int item, int count, int time)
        {
            // The count chosen by the player is cast to a byte, so values above 255 wrap around.
            ProtocolSender.SendCommand(new LANRAREL.SignUpDelay() { number = (byte)time, signup_itemid = item });
        }
        #endregion
        #region 今日签到
        public new void RefreshDetail()
        {
            Activities.DailySignActivity g = this.GetCurrentActivity() as Activities.DailySignActivity;
            // Sign-up is sent only when the current index is inside the sign-day list and that day
            // is not flagged yet.
            if (g != null && g.GetCurrentSignIndex() >= 0 && g.GetCurrentSignIndex() < g.GetSignDays().Count &&
                !g.GetSignDays()[g.GetCurrentSignIndex()].cev)
            {
                LANRAREL.SignUp proto = new LANRAREL.SignUp();
                ProtocolSender.SendCommand(proto);
            }
        }
        #endregion
        #region 签到领奖
        public void ObtainSignReward(Activities.DailySignActivity.DailySignRewardSlot reward)
        {
            LANRAREL.SignUpObtainReward protocol = new LANRAREL.SignUpObtainReward();
            // The combo count is cast to a byte for the protocol.
            protocol.day_number = (byte)reward.AccumulateAward.sign_combo;
            ProtocolSender.SendCommand(protocol);
        }
        #endregion

    }
}
