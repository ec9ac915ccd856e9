public static class CurrencyFormatter
{
}
