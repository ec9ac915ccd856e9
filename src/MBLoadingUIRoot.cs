using UnityEngine;

/// <summary>
/// The loading screen shown while a world or the interfaces load; hidden until Open. The first
/// use creates it when no scene holds one.
/// </summary>
public class MBLoadingUIRoot : MonoBehaviour
{
	static MBLoadingUIRoot _instance;

	public static MBLoadingUIRoot Instance
	{
		get
		{
			if (null == _instance)
				_instance = new GameObject("MBLoadingUIRoot").AddComponent<MBLoadingUIRoot>();
			return _instance;
		}
	}

	public bool Opened { get; private set; }

	void Awake()
	{
		_instance = this;
		DontDestroyOnLoad(gameObject);
		gameObject.SetActive(Opened);
	}

	public void Open()
	{
		Opened = true;
		gameObject.SetActive(true);
	}

	public void Close()
	{
		Opened = false;
		gameObject.SetActive(false);
	}
}
