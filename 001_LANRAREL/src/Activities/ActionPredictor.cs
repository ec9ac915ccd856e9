namespace Activities
{
    public class ActionPredictor
    {
    }
}
