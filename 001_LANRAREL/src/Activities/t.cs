namespace Activities
{
    public enum t
    {
        Welcome,
        StageOne,
        StageTwo,
        StageThree,
        StageFour,
        StageFive,
        StageSix
    }
}
