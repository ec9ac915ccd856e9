/*
 * An activity award adding nothing to what ActivityAward provides.
 */
namespace Activities
{
    public class WebTouchTrialActivity : ActivityAward
    {
    }
}
