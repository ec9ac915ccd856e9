/*
 * One invitable role for a row of the invite list, filled from friends or from server replies.
 */
using UnityEngine;

namespace ActivityControllers
{
	public class InviteRoleEntry : DanceGame.ListItemData {
		public string Name;
		public Metadata.Gender Gender;
		public int Level;
		public bool IsOnline;
		public long RoleId;
	}
}
