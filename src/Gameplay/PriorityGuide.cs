/*
 * A guide that stores the id it was built with as its priority and never reports a last step.
 */
using Metadata;

namespace Gameplay
{
	internal class PriorityGuide : PlayerGuideBase
	{
		private int priority;

		public int GetPriority()
		{
			return this.priority;
		}

		public PriorityGuide(PlayerGuideTemplate t, int id) : base(t)
		{
			this.priority = id;
		}

		public override bool IsLastStep()
		{
			return false;
		}
	}
}
