public static class UIBaseStaticHelper
{
}
