/*
 * Bubble-mode aeration: Prepare strips aeration marks, and notes sort by their aeration count, or
 * 0 when null.
 */
using DanceGame;
using ListItems;
using Gameplay;
using LANRAREL;
using App.Layout;

namespace Activities
{
	/// <summary>
	/// 泡泡模式中的大放泡泡
	/// </summary>
	public class BubbleAerationController : AerationController
	{
		public BubbleAerationController ()
		{
		}
		
		public override void Prepare()
		{
			this.RemoveUnavailable();
		}

		public override int GetSortKey(AerationNote m)
		{
			if (m != null)
			{
				return m.AerationCount();
			}
			return 0;
		}
	}
}
