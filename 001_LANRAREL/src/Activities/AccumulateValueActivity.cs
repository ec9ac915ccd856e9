namespace Activities
{
    public class AccumulateValueActivity : ActivityAward
    {
    }
}
