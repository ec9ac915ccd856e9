using UnityEngine;

/// <summary>
/// Keeps the lightning line between two linked notes on both notes.
/// </summary>
public class MBNoteConnection : MonoBehaviour
{
	private Transform _from;
	private Transform _to;
	private noteLightNing _line;

	public void SetTransforms(Transform from, Transform to)
	{
		_from = from;
		_to = to;
		_line = GetComponent<noteLightNing>();
		Update();
	}

	void Update()
	{
		if (_line != null && _from != null && _to != null)
		{
			_line.SetPosition(_from.position, _to.position);
		}
	}
}
