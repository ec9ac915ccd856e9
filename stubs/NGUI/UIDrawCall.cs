// Stand-in for the UI widget library's UIDrawCall: only the clipping kinds a panel is set to; nothing is drawn.
using UnityEngine;

public class UIDrawCall : MonoBehaviour
{
	public enum Clipping { None, SoftClip }
}
