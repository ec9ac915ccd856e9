namespace Activities
{
    public enum qqqq
    {
        a,
        b
    }
}
