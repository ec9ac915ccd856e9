using UnityEngine;

/// <summary>
/// Keeps its object on a target (a bone): each frame the world position and rotation axes that
/// the masks name take the target's, eased by SmoothFactor when Smooth is set.
/// </summary>
public class tp_ObjectLinker : MonoBehaviour
{
	XYZBool _position;
	XYZBool _rotation;
	Transform[] _targets;

	public bool Smooth { get; set; }

	/// <summary>
	/// Share of the way to the target covered each frame while Smooth is set, 0 to 1.
	/// </summary>
	public float SmoothFactor { get; set; }

	/// <summary>
	/// Follows the first of targets.
	/// </summary>
	public void Init(XYZBool position, XYZBool rotation, Transform[] targets)
	{
		_position = position;
		_rotation = rotation;
		_targets = targets;
	}

	void LateUpdate()
	{
		if (null == _targets || _targets.Length == 0 || null == _targets[0])
			return;
		Transform target = _targets[0];
		Vector3 position = Follow(transform.position, target.position, _position);
		Quaternion rotation = Quaternion.Euler(Follow(transform.eulerAngles, target.eulerAngles, _rotation));
		if (Smooth)
		{
			position = Vector3.Lerp(transform.position, position, SmoothFactor);
			rotation = Quaternion.Slerp(transform.rotation, rotation, SmoothFactor);
		}
		transform.position = position;
		transform.rotation = rotation;
	}

	/// <summary>
	/// current with the axes that mask sets taken from target.
	/// </summary>
	public static Vector3 Follow(Vector3 current, Vector3 target, XYZBool mask)
	{
		return new Vector3(mask.x ? target.x : current.x, mask.y ? target.y : current.y, mask.z ? target.z : current.z);
	}
}
