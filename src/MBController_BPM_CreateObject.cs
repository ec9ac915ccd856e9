using UnityEngine;
using DanceGame;

/// <summary>
/// Puts a copy of Prefab at this object on every beat of the music while enabled.
/// </summary>
public class MBController_BPM_CreateObject : MonoBehaviour
{
	public GameObject Prefab;

	private int _lastBeat = int.MinValue;

	void Update()
	{
		MusicPlayback music = MusicPlayback.GetCurrent();
		if (null == Prefab || null == music)
		{
			return;
		}
		int beat = music.GetBeatIndex();
		if (beat != _lastBeat)
		{
			_lastBeat = beat;
			Object.Instantiate(Prefab, transform.position, transform.rotation);
		}
	}
}
