/*
 * Marks its player as selected on the local player when the left or right mouse button is released
 * while the cursor is over this object's collider.
 */
using Gameplay;
using UnityEngine;

internal class MBWaitRoomPlayerListener : MonoBehaviour
{
	private Player _player;
	private bool _isMouseEntered;

	private void OnMouseEnter()
	{
		_isMouseEntered = true;
	}

	private void OnMouseExit()
	{
		_isMouseEntered = false;
	}

	private void Update()
	{
		if(_isMouseEntered)
		{
			if(Input.GetMouseButtonUp(0))
			{
                LocalPlayer.GetInstance().SetSelectedPlayer(_player);
			}
			else if(Input.GetMouseButtonUp(1))
			{
                LocalPlayer.GetInstance().SetSelectedPlayer(_player);
			}
		}
	}

	public void SetPlayer(Player player)
	{
		_player = player;
	}
}
