/*
 * Keeps one static paged buy list per gender, three items per page; Male gets its own list and
 * every other gender shares the other.
 */
using Metadata;

class BuyList : MultipleItemsList
{
	public BuyList() : base() { }

	static BuyList _femaleList = new BuyList();
	static BuyList _maleList = new BuyList();
	
	public static BuyList Instance(Gender gender)
	{
		if (gender == Gender.Male)
		{
			return _maleList;
		}
		return _femaleList;
	}
		
	public override int CountPerPage
	{
		get { return 3; }
	}
}
