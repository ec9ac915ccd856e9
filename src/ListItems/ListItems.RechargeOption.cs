/*
 * Data for one recharge row: an Amount, plus an optional product id and displayed value.
 */
namespace ListItems {
    public class RechargeOption : global::DanceGame.ListItemData {
        public float Amount;
        public RechargeDescription Description;
    }

    public class RechargeDescription {
        public string ProductId;
        public long Value;
    }
}
