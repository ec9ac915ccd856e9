using UnityEngine;

/// <summary>
/// Shows the 4-key combo; a combo of zero hides it.
/// </summary>
public class MBVosCombo : MonoBehaviour
{
	public UILabel Combo;

	private static MBVosCombo _instance;

	void Awake()
	{
		_instance = this;
	}

	void OnDestroy()
	{
		if (_instance == this)
		{
			_instance = null;
		}
	}

	public static void UpdateComboNum(int combo)
	{
		if (_instance != null && _instance.Combo != null)
		{
			_instance.Combo.text = combo.ToString();
			NGUITools.SetActive(_instance.Combo.gameObject, combo > 0);
		}
	}
}
