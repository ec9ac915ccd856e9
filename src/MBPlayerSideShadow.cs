/*
 * Slides a shadow from beside a player back into the player, timed in music ticks. OnEnable and
 * Init place it 20 units to the player's left or right. The coroutine started by OnEnable waits 96
 * ticks, then closes the offset over 32 ticks while following the player. It then spawns a combine
 * effect at the player's spine and deactivates the whole object tree.
 */
using UnityEngine;
using System.Collections;
using DanceGame;
using Gameplay;

/// <summary>
/// Mesh shadow beside the player that slides back into the player.
/// Combines at player's bipspine afterwards.
/// </summary>
class MBPlayerSideShadow : MonoBehaviour {
	private Transform _transform = null;
	
	private Player _player = null;
	private bool _isLeftSide = false;
	private float _maxDeltaX = 0f;
	

	void Start()
	{
		_transform = transform;
	}
	
	void OnEnable()
	{
		_InitMaxDeltaX();
		StartCoroutine(_lpfnWaitForHide());
	}	
	
	IEnumerator _lpfnWaitForHide()
	{	
		MusicPlayback music = MusicPlayback.GetCurrent();
		
		float stayTime = music.GetSecondsForTicks(96);
		// _transform is set in Start, which runs after the first OnEnable; it is first read only
		// after this wait.
		yield return new WaitForSeconds(stayTime);
		
		// With no player, the slide and the effect are skipped and the object only deactivates.
		if(	_player != null &&	null != _player.GetTransform() )
		{
			float combineTime = music.GetSecondsForTicks(32);
			float inversedCombineTime = 1.0f / combineTime;
			Transform playerTransform = _player.GetTransform();
			for (float time = 0.0f; time <= combineTime; )
			{
				time += Time.deltaTime;
				Vector3 playerPosition = playerTransform.position;
				// Lerp clamps its fraction at 1, so the last step lands on zero even when time
				// passes combineTime; e.g. combineTime 0.5 s at time 0.25 s gives an offset of 10.
				float xDelta = Mathf.Lerp(_maxDeltaX, 0f, time * inversedCombineTime);
				_transform.position = new Vector3(playerPosition.x + xDelta, playerPosition.y, playerPosition.z);
				yield return null;
			}
		
			MBStarResource resources = MBStarResource.Instance;
			Transform bipSpine = _player.SpineTransform();
			if(null != resources && null != bipSpine)
			{
				resources.CreateSideShadowCombine(bipSpine.position);
			}
		}	
		
		ExtendedGameObject.SetActiveDeeply(gameObject, false);
	}
	
	public void Init(Player player, bool isLeftSide)
	{
		_player = player;
		_isLeftSide = isLeftSide;
		_InitMaxDeltaX();
	}
	
	void _InitMaxDeltaX()
	{
		_maxDeltaX = 20.0f;
		if( true == _isLeftSide )
			_maxDeltaX = -_maxDeltaX;
		
		if(	_player != null &&	null != _player.GetTransform() )
		{ 
			Vector3 playerPosition =_player.GetTransform().position;
			transform.position = new Vector3(playerPosition.x + _maxDeltaX
												, playerPosition.y
												, playerPosition.z);		
		}
	}	
}
