namespace Activities
{
    public class RankBoard
    {
    }
}
