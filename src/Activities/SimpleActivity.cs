/*
 * Adds nothing beyond an empty constructor; all behaviour comes from ActivityAward.
 */
namespace Activities
{

	using LANRAREL;
	using Metadata;

public class SimpleActivity : ActivityAward {
	public SimpleActivity() {}
}

}
