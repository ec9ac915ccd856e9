// Stand-in for the engine's mirror reflection image effect (a renderer effect, not rebuilt): the
// component the graphics level switches on and off; it draws nothing.
using UnityEngine;

public class MirrorReflection : MonoBehaviour
{
}
