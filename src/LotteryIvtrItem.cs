/*
 * A lottery ticket item that cannot be stacked and that shows its lottery result locally when
 * used, instead of sending an activate request.
 */
using Metadata;
using LANRAREL;
using Activities;

public class LotteryIvtrItem : IvtrItem
{
    private LotteryTemplate _temp;
    private UIAtlas _loadingAtlas;
    private string _loadingSpriteName;

    public LotteryIvtrItem(LotteryTemplate template, int createDate, int expireDate, LANRAREL.Common.Octets data)
        : base(template, createDate, expireDate, data)
    {
        Capacity = 1;   // 彩券不可堆叠
        Type = template.element_type;
        _temp = template;

       
    }

    public override void Use()
    {
        LotteryDisplay.ShowLotteryResult(_temp, PosInInventory);
    }
}
