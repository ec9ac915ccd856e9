using UnityEngine;
using Activities;

/// <summary>
/// Gives a note a random hue while the colour buff is on.
/// </summary>
public class MBTintNote : MonoBehaviour
{
	public void RandomizedNoteColor(NoteController.NoteVisual visual, int random)
	{
		visual.SetHue(random % 360);
	}
}
