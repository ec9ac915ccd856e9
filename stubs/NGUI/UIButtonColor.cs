// Stand-in for the UI widget library's UIButtonColor: a button effect the scripts only turn on and off; nothing is drawn.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
}
