/*
 * A plain usable item. Use sends one ItemUse request with its inventory position and its whole
 * current Count, so the entire stack is used at once, and it never uses itself automatically.
 */
using Metadata;
using LANRAREL;
using Gameplay;

class SimpleUsableItem : IvtrItem
{
    Metadata.IvtrItemTemplate _template;

    public SimpleUsableItem(Metadata.IvtrItemTemplate template, int createDate, int expireDate, LANRAREL.Common.Octets data)
        : base(template, createDate, expireDate, data)
    {
        _template = template;
    }

	// 使用指令　（发送服务器）
	public override void Use()
    {
        ProtocolSender.SendCommand(new ItemUse() { pos = PosInInventory, count = Count });
    }

    public override bool CheckAutoUse()
    {
        return false; 
    }
}
