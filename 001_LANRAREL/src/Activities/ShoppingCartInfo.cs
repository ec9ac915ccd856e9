namespace Activities
{
    public class ShoppingCartInfo : ActivityAward
    {
    }
}
