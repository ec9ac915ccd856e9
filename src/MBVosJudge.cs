using UnityEngine;

/// <summary>
/// Shows the judgement of the last 4-key hit: its sprite is named after the judge type.
/// </summary>
public class MBVosJudge : MonoBehaviour
{
	public UISprite Judge;

	private static MBVosJudge _instance;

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

	public static void Play(JudgeType type)
	{
		if (_instance != null && _instance.Judge != null)
		{
			_instance.Judge.spriteName = type.ToString();
			NGUITools.SetActive(_instance.Judge.gameObject, true);
		}
	}
}
