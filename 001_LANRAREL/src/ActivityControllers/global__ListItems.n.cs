namespace ActivityControllers
{
    public class ItemSelectActivity : ActivityHandler
    {
        public ItemSelectActivity() {}
        #region 特权兑换
        /// <summary>
        /// Assumes the current activity is a BBB. Any other type leaves the cast null and fails on
        /// the call.
        /// </summary>
        public void ApplyItem(int id)
        {
            Activities.BBB activity = this.GetCurrentActivity() as Activities.BBB;
            activity.ObtainReward(id);           
        }
        #endregion
    }
}
