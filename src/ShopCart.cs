/*
 * Holds one static shopping cart per gender, six items per page; Male gets its own cart and any
 * other gender shares the other.
 */
using Metadata;

class ShopCart : MultipleItemsList
{
	public ShopCart() : base() { }

	static ShopCart _femaleCart = new ShopCart();
	static ShopCart _maleCart = new ShopCart();

	public static ShopCart Instance(Gender gender)
	{
		if (gender == Gender.Male)
		{
			return _maleCart;
		}
		return _femaleCart;
	}
		
	public override int CountPerPage
	{
		get { return 6; }
	}
}
