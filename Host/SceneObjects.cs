// The engine's part at the dance: what the play room's scenes and screen hold and the round reads,
// put up by the start once the play room level has loaded, as the engine would load them. Scenes
// and screens are art, so each is blank: the play room scene's main camera (under the root its
// camera moves shift), the star resource scene's MBStarResource with blank effects and blank note
// prefabs, and the root of the play room screen (its dialogs are prefabs, absent) bound to its
// controller as the screen binds itself once made.
using UnityEngine;

public static class SceneObjects
{
	/// <summary>Puts up what the loaded play room has not got yet; nothing in another level.</summary>
	public static void PutUp()
	{
		if (Application.loadedLevelName != Game.Instance.playRoom)
		{
			return;
		}
		if (Camera.main == null)
		{
			GameObject camera = new GameObject("Main Camera", typeof(Camera), typeof(MBCameraAnimation));
			camera.tag = "MainCamera";
			camera.transform.parent = new GameObject("CameraRoot").transform;
		}
		if (MBStarResource.Instance == null)
		{
			// Awake takes the effects from the children named after GfxType and the note prefabs
			// (one a direction) from the arrays the scene sets, so the object wakes once they are set.
			GameObject root = new GameObject("StarResource");
			root.SetActive(false);
			foreach (string name in System.Enum.GetNames(typeof(MBStarResource.GfxType)))
			{
				new GameObject(name).transform.parent = root.transform;
			}
			MBStarResource resource = root.AddComponent<MBStarResource>();
			GameObject note = new GameObject("Note");
			note.transform.parent = root.transform;
			GameObject[] notes = new GameObject[10];
			for (int i = 0; i < notes.Length; i++)
			{
				notes[i] = note;
			}
			resource.NoteNormal = resource.NoteNormalPartner = resource.NoteStar = resource.NoteStarPartner = notes;
			resource.NoteLong = resource.NoteLongPartner = resource.NoteStarTouch = resource.NoteStarTouchPartner = notes;
			root.SetActive(true);
		}
		if (GameObject.Find("UIPlayRoomRoot") == null)
		{
			ListItems.PlayRoomController controller = ListItems.UIControllerProvider.GetPlayRoom();
			controller.SetPlayRoomView(new GameObject("UIPlayRoomRoot").AddComponent<UIPlayRoomRoot>());
		}
	}
}
