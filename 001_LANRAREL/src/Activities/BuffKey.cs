namespace Activities
{
    public enum BuffKey
    {
        b
    }
}
