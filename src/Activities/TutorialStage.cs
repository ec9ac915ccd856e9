/*
 * Tutorial stages in order, Welcome as 0 through StageSix as 6.
 */
namespace Activities
{
    public enum TutorialStage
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
