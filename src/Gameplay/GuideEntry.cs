/*
 * Wraps a system guide template, deciding when the guide may start from phase flags and a status
 * condition, and handing off to the guide manager when it finishes.
 */
using Metadata;

namespace Gameplay
{
	public class GuideEntry : PlayerGuideBase
	{
		private uint endType;
		private uint startType;
		private SystemPlayerGuideTemplate template;
		private SystemPlayerGuideType systemGuideType;

		public SystemPlayerGuideType GetSystemGuideType()
		{
			return this.systemGuideType;
		}

		public GuideEntry(SystemPlayerGuideTemplate t) : base(t)
		{
			this.SetSystemGuideType(t.system_guide_type);
			this.endType = t.end_type;
			this.startType = t.start_type;
			this.template = t;
		}

		private void SetSystemGuideType(SystemPlayerGuideType guideType)
		{
			this.systemGuideType = guideType;
		}

		public override bool TryStart()
		{
			// A guide that is already the global current one starts again without re-checking;
			// otherwise every start bit and the template status must hold.
			if (PlayerGuideManager.GlobalCurrentGuide == this || (this.MatchesStartType(PlayerGuideManager.Instance().GuideFlags) && this.HasStatusSatisfied()))
			{
				return base.TryStart();
			}
			return false;
		}

		protected override void OnFinish()
		{
			Game.StartCoroutine(PlayerGuideManager.Instance().ActivateSystemGuide(this));
		}

		public bool MatchesStartType(uint phase)
		{
			// Every start bit must be set: startType 0b0110 passes with phase 0b0111 and fails
			// with 0b0100; a startType of zero always passes.
			return (this.startType & phase) == this.startType;
		}

		public bool HasStatusSatisfied()
		{
			return this.template.statusNeeded == null || PlayerGuideManager2.GetInstance().EvaluateStatus(this.template.statusNeeded);
		}

		public bool MatchesEndType(uint phase)
		{
			// One shared bit is enough; an endType of zero never matches.
			return (phase & this.endType) != 0u;
		}
	}
}
