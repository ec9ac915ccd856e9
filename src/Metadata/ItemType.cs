namespace Metadata
{
	/// <summary>
	/// The kind of an inventory item, which picks its IvtrItem class. The data stores member names.
	/// </summary>
	public enum ItemType
	{
		IT_ITEM = 0,
		IT_EQUIP,
		IT_ADORMENT,
		IT_FLY_ADORNMENT,
		IT_WEAPON,
		IT_TEX,
		IT_SKINCOLOR,
		IT_MAKEUP,
		IT_FACE,
		IT_GIFT_BAG_ORDINARY,
		IT_GIFT_BAG_RANDOM,
		IT_GIFT_BAG_SELECT,
		IT_LOTTERY_FREE,
		IT_LOTTERY_CHARGE,
		IT_TRIALCARD,
		IT_EXPANDCARD,
		IT_MoneyExp,
		IT_BUFF,
		IT_HORN,
		IT_ACTION,
		IT_LOVETOKEN,
		IT_CAREER_ENERGY_CARD,
		IT_ARENA_BUFF_CARD,
		IT_MODIFYNAMECARD,
	}
}
