namespace Activities
{
    /// <summary>
    /// A buff's type (BuffTemplate.buff_type): what the buff raises.
    /// </summary>
    public enum BuffKey
    {
        ADD_STAR = 2,
        ADD_EXP = 3,
        ADD_COIN = 4
    }
}
