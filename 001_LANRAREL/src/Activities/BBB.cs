namespace Activities
{
    public class BBB : ActivityAward
    {
    }
}
