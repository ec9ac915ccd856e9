using UnityEngine;

namespace Gameplay
{
	/// <summary>
	/// The face of a character model: cross-fades the face animation clips by name.
	/// </summary>
	public class MBFaceExpression : MonoBehaviour
	{
		/// <summary>
		/// False when the face holds no clip of that name.
		/// </summary>
		public bool Play(string clipName, float fadeLength)
		{
			Animation face = this.GetComponent<Animation>();
			if (null == face || null == face[clipName])
			{
				return false;
			}
			face.CrossFade(clipName, fadeLength);
			return true;
		}
	}
}
