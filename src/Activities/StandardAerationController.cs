/*
 * Aeration for lovers and question modes: Prepare strips aeration marks, and notes sort by
 * aeration count, or 0 when null.
 */
using DanceGame;
using ListItems;
using Gameplay;
using LANRAREL;

namespace Activities
{
	/// <summary>
	/// 恋人和问答模式中的大放泡泡
	/// </summary>
	public class StandardAerationController : AerationController
	{
		public StandardAerationController ()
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
