/*
 * Places six tap rings at fixed fractions of the screen for non-touch play and flashes a ring's
 * hit effect when it is pressed. Awake records Instance, finds the UI camera, collects the rings
 * and their hit effects and hooks their press events. It then positions the rings and registers
 * each one as a seat anchor with the play room controller. OnEnable keeps the object active only
 * when the mode is not touch, the reverse of UIPlayRoomFourPiecesMode.
 */
using UnityEngine;
using Metadata;
using DanceGame;
using Activities;
using ListItems;

public class UIPlayRoomNote : MonoBehaviour
{
    private Camera uiCamera;

    /// <summary>
    /// Screen divisions: rings sit at 1/6 and 5/6 of the width and at 1/4, 2/4 and 3/4 of the
    /// height.
    /// </summary>
    readonly float WIDTH_SPLIT = 6;
	readonly float HEIGHT_SPLIT = 4;

	private GameObject[] _notes;
    private GameObject[] _hitGfxs;

    private GameObject _panelCombo;

    private void _FindGameObjects()
    {
        _notes = new GameObject[] { 
            transform.Find("subdialog_ring/Button_ring1").gameObject, 
            transform.Find("subdialog_ring/Button_ring2").gameObject, 
            transform.Find("subdialog_ring/Button_ring3").gameObject, 
            transform.Find("subdialog_ring/Button_ring4").gameObject, 
            transform.Find("subdialog_ring/Button_ring5").gameObject, 
            transform.Find("subdialog_ring/Button_ring6").gameObject, };
		// _hitGfxs[i] is the hit effect inside _notes[i], and OnClick indexes it by ring number
		// minus one.
		_hitGfxs = new GameObject[]{ transform.Find("subdialog_ring/Button_ring1/button_panding_jizhong").gameObject,
			transform.Find("subdialog_ring/Button_ring2/button_panding_jizhong").gameObject,
			transform.Find("subdialog_ring/Button_ring3/button_panding_jizhong").gameObject,
			transform.Find("subdialog_ring/Button_ring4/button_panding_jizhong").gameObject,
			transform.Find("subdialog_ring/Button_ring5/button_panding_jizhong").gameObject,
			transform.Find("subdialog_ring/Button_ring6/button_panding_jizhong").gameObject};
        for (int i = 0; i < _notes.Length; i++)
        {
            UIEventListener.Get(_notes[i]).onPress += OnClick;
        }
    }

    private void Awake()
    {
        Instance = this;
        // The camera that draws this object's layer converts screen points in _InitNotePos, which
        // runs later in this Awake.
        if (uiCamera == null)
        {
            uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
        }
        if(uiCamera == null)
        {
            Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@, the camera is null");
        }
        _FindGameObjects();
        _InitNotePos();
    }
    
    private void OnEnable()
    {
        if (GameModeRules.GetInstance().IsTouch())
        {
            NGUITools.SetActive(gameObject, false);
        }
        else
        {
            NGUITools.SetActive(gameObject, true);
        }        
    }

    private void OnDisable()
    {
        NGUITools.SetActive(gameObject, false);
    }
    void OnClick(GameObject go, bool b)
    {
		// Acts only on press down; release calls pass false.
		if (b) 
		{
			string searchKey = "Button_ring";
			// The ring number is whatever follows Button_ring in the object name, so Button_ring4
			// gives 4. A name that does not parse leaves 0 and is ignored.
			string numberString = go.name.Substring(searchKey.Length, go.name.Length - searchKey.Length);
			int buttonIndex = 0;
			int.TryParse(numberString, out buttonIndex);
			if(buttonIndex> 0 && buttonIndex <= 6)
			{
				// Switching off and then on re-enables the effect even when it is already active.
				NGUITools.SetActive(_hitGfxs[buttonIndex - 1], false);
				NGUITools.SetActive(_hitGfxs[buttonIndex - 1], true);
			}
		}
	}
	

	private void _InitNotePos()
	{
        // At 1920x1080, the left column sits at x 320 and the right at x 1600, with rows at y 270,
        // 540 and 810. The bottom row comes first because screen y grows upward.
        float x = Screen.width;
		float y = Screen.height;
		_notes[0].transform.position = uiCamera.ScreenToWorldPoint(new Vector3(x / WIDTH_SPLIT,
                                                                                          y / HEIGHT_SPLIT, 0));
		_notes[1].transform.position = uiCamera.ScreenToWorldPoint(new Vector3(x / WIDTH_SPLIT,
                                                                                          y * 2 / HEIGHT_SPLIT, 0));
		_notes[2].transform.position = uiCamera.ScreenToWorldPoint(new Vector3(x / WIDTH_SPLIT,
                                                                                          y * 3 / HEIGHT_SPLIT, 0));
		_notes[3].transform.position = uiCamera.ScreenToWorldPoint(new Vector3(x * 5 / WIDTH_SPLIT,
                                                                                          y / HEIGHT_SPLIT, 0));
		_notes[4].transform.position = uiCamera.ScreenToWorldPoint(new Vector3(x * 5 / WIDTH_SPLIT,
                                                                                          y * 2 / HEIGHT_SPLIT, 0));
		_notes[5].transform.position = uiCamera.ScreenToWorldPoint(new Vector3(x * 5 / WIDTH_SPLIT,
                                                                                          y * 3 / HEIGHT_SPLIT, 0));        
        PlayRoomController ctrl = UIControllerManager.GetUIController<PlayRoomController>("UIPlayRoomController");
        // Left column bottom, middle and top map to Option1, Option4 and Option7; right column
        // bottom, middle and top map to Option3, Option6 and Option9.
        ctrl.AddSeatAnchor(PositionMarker.Direction.Option4, _notes[1].transform);
        ctrl.AddSeatAnchor(PositionMarker.Direction.Option1, _notes[0].transform);
        ctrl.AddSeatAnchor(PositionMarker.Direction.Option7, _notes[2].transform);
        ctrl.AddSeatAnchor(PositionMarker.Direction.Option6, _notes[4].transform);
        ctrl.AddSeatAnchor(PositionMarker.Direction.Option3, _notes[3].transform);
        ctrl.AddSeatAnchor(PositionMarker.Direction.Option9, _notes[5].transform);
	}

    public static UIPlayRoomNote Instance
    {
        get;
        set;
    }
}
