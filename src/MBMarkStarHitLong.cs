/*
 * Registers the effect as a follower of the local player while it is enabled. FadeOutAudio plays
 * the audio until the held note's end and fades the volume over the last LastFrameTime seconds.
 */
using UnityEngine;
using System.Collections;

using Activities;
using ActivityControllers;
using Gameplay;
using ListItems;

/// <summary>
/// マークへの当たり判定離し時のエフェクト
/// </summary>
class MBMarkStarHitLong : MonoBehaviour
{
	float _fadeTime;
	float _inverseFadeTime;

	AudioSource _audio;
	float _leftTime;

	void Start()
	{
		NoteProcessor gameManager = NoteProcessor.GetInstance();
		_fadeTime = gameManager.LastFrameTime();
		// The volume drops by this much per second, so a volume of 1 reaches 0 in exactly
		// _fadeTime.
		_inverseFadeTime = 1.0f / _fadeTime;
	}

	void OnEnable()
	{
		LocalPlayer gameObjectManager = LocalPlayer.GetInstance();
		gameObjectManager.AddFollower(base.gameObject, 9.5f);
	}
	
	void OnDisable()
	{
		LocalPlayer gameObjectManager = LocalPlayer.GetInstance();
		gameObjectManager.RemoveFollower(base.gameObject);
		audio.enabled = false;
	}
	
	System.Collections.IEnumerator _FadeOutAudioRoutine()
	{
		// Waits until the time left reaches the fade length, then fades until no time is left.
		while(_leftTime > _fadeTime)
		{
			_leftTime -= Time.deltaTime;
			yield return null;
		}
		while(_leftTime > 0.0f)
		{
			_audio.volume -= _inverseFadeTime * Time.deltaTime;
			_leftTime -= Time.deltaTime;
			yield return null;
		}
	}

	public void FadeOutAudio(AerationNote mark)
	{
		DanceGame.MusicPlayback playback = DanceGame.MusicPlayback.GetCurrent();
		// End is position plus length. Example: a note at 480 with length 240, played at beat 600,
		// leaves 120 to convert to seconds. Nothing plays once the end has passed.
		int judgeTime = mark.GetPosition() + mark.GetLength();
		int remaining = judgeTime - playback.GetCurrentBeat();
		if(remaining <= 0)
		{
			return;
		}
		
		_leftTime = playback.GetSecondsForTicks(remaining);
		_audio = audio;
		_audio.enabled = true;
		_audio.volume = SystemSettings.MusicVolume;
		
		// Stopping earlier routines keeps a second call from running two fades at once.
		StopAllCoroutines();
		StartCoroutine(_FadeOutAudioRoutine());
	}
}
