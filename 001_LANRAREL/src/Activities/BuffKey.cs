namespace Activities
{
    /// <summary>
    /// A buff's type (BuffTemplate.buff_type).
    /// </summary>
    public enum BuffKey
    {
        b = 2
    }
}
