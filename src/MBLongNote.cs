using UnityEngine;

/// <summary>
/// A long note: its glow shows while it is held, and its line runs from the head to the tail
/// (button_end).
/// </summary>
public class MBLongNote : MonoBehaviour
{
	public GameObject Gfx;
	public LineRenderer Connection;

	private Transform _end;

	void OnEnable()
	{
		_end = transform.Find("button_end");
	}

	public void ActiveGFX(bool active)
	{
		if (null != Gfx)
		{
			Gfx.SetActive(active);
		}
	}

	public void UpdateConnection()
	{
		if (null != Connection && null != _end)
		{
			Connection.SetPosition(0, transform.position);
			Connection.SetPosition(1, _end.position);
		}
	}
}
