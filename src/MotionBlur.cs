// Stand-in for the engine's motion blur camera effect (a renderer effect, not rebuilt): it keeps
// the blur amount and shader it is given; nothing is drawn.
using UnityEngine;

public class MotionBlur : MonoBehaviour
{
	public float blurAmount;
	public Shader shader;
}
