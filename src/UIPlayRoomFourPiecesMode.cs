/*
 * Sets up the four corner touch pads used in touch play. Awake records Instance, looks up the UI
 * camera and collects the four piece buttons. It also hooks their press events and registers each
 * piece's transform with the play room controller as a seat label. OnEnable keeps the object
 * active only in touch mode and then enables the cached UIButtons; otherwise the object turns
 * itself off, the reverse of UIPlayRoomNote.
 */
using UnityEngine;
using DanceGame;
using Activities;
using ListItems;

public class UIPlayRoomFourPiecesMode : MonoBehaviour
{
    private Camera uiCamera;
    private GameObject[] _pieces;
    private UIButton[] _buttons;

    private void _FindGameObjects()
    {
        // The order is down-left, down-right, top-left, top-right, and _InitNotePos relies on
        // these indexes.
        _pieces = new GameObject[] { 
            transform.Find("subdialog_fourPiecesAndroid/Button_pieceDownLeft").gameObject, 
            transform.Find("subdialog_fourPiecesAndroid/Button_pieceDownRight").gameObject, 
            transform.Find("subdialog_fourPiecesAndroid/Button_pieceTopLeft").gameObject, 
            transform.Find("subdialog_fourPiecesAndroid/Button_pieceTopRight").gameObject,};
        for (int i = 0; i < _pieces.Length; i++)
        {
            UIEventListener.Get(_pieces[i]).onPress += OnClick;
        }
    }

    private void Awake()
    {
        Instance = this;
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
            NGUITools.SetActive(gameObject, true);
            _InitButton();
            for (int i = 0; i < _buttons.Length; i++)
            {
                if (_buttons[i] != null)
                    _buttons[i].enabled = true;
            }

        }
        else
        {
            NGUITools.SetActive(gameObject, false);
        }
    }

    private void _InitButton()
    {
        // Components are fetched once. A null first entry, as Unity reports for a destroyed
        // object, makes the cache rebuild.
        if (_buttons == null || _buttons[0] == null)
        {
            _buttons = new UIButton[_pieces.Length];
            for (int i = 0; i < _pieces.Length; i++)
                _buttons[i] = _pieces[i].GetComponent<UIButton>();
        }
    }

    private void OnDisable()
    {
        NGUITools.SetActive(gameObject, false);
    }

    void OnClick(GameObject go, bool b)
    {
    }

    private void _InitNotePos()
    {
        PlayRoomController ctrl = UIControllerManager.GetUIController<PlayRoomController>("UIPlayRoomController");
        // Pairs corners with directions: down-left to Option1, top-left to Option7, down-right to
        // Option3 and top-right to Option9.
        ctrl.AddSeatLabel(PositionMarker.Direction.Option1, _pieces[0].transform);
        ctrl.AddSeatLabel(PositionMarker.Direction.Option7, _pieces[2].transform);
        ctrl.AddSeatLabel(PositionMarker.Direction.Option3, _pieces[1].transform);
        ctrl.AddSeatLabel(PositionMarker.Direction.Option9, _pieces[3].transform);
    }

    public static UIPlayRoomFourPiecesMode Instance
    {
        get;
        set;
    }
}
