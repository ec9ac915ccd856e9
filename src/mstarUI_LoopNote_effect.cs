/*
 * Plays a two-phase move of named note children. Awake records the starting local position and
 * scale of blue1, blue2, white and endTrans, and OnEnable puts the notes back to those poses and
 * starts phase one. In phase one, blue1 moves from its own pose to white's start pose by
 * FirstTime. Once FirstTime reaches 1, phase two moves white and blue2 from their start poses to
 * endTrans by SecondTime.
 */
using UnityEngine;

public class mstarUI_LoopNote_effect : MonoBehaviour
{
    class NoteTransformState
    {
        public Vector3 Position;
        /// <summary>
        /// Stores the transform's localScale, as _CopyData shows.
        /// </summary>
        public Vector3 LinkedPlayer;
    }

    private Transform _transBlue1;
    private Transform _transBlue2;
    private Transform _transBlue3;
    private Transform _transWhite;
    
    public float FirstSpeed = 1;
    public float SecondSpeed = 1;
    
    private bool _isFirstTime = false;
    /// <summary>
    /// FirstTime and SecondTime are only read in Update, as lerp factors, and Vector3.Lerp clamps
    /// them to the range 0 to 1.
    /// </summary>
    public float FirstTime = 0;
    public float SecondTime = 0;
    
    private NoteTransformState _trans1 = new NoteTransformState();
    private NoteTransformState _trans2 = new NoteTransformState();
    private NoteTransformState _trans3 = new NoteTransformState();
    private NoteTransformState _endTrans = new NoteTransformState();
    
    void Awake()
    {
        Transform transEnd = null;
        foreach (Transform trans in transform)
        {
            switch (trans.name)
            {
                case "LoopNote_blue1":
                    _transBlue1 = trans;
                    break;
                case "LoopNote_blue2":
                    _transBlue2 = trans;
                    break;
                case "LoopNote_blue3":
                    _transBlue3 = trans;
                    break;
                case "LoopNote_white":
                    _transWhite = trans;
                    break;
                case "endTrans":
                    transEnd = trans;
                    break;
            }
        }

        // Expects children named LoopNote_blue1, LoopNote_blue2, LoopNote_white and endTrans.
        // LoopNote_blue3 is looked up, but its pose is not recorded.
        _CopyData(_transBlue1, _trans1);
        _CopyData(_transBlue2, _trans2);
        _CopyData(_transWhite, _trans3);
        _CopyData(transEnd, _endTrans);
    }

    void OnEnable()
    {
        FirstTime = 0;
        SecondTime = 0;
        // The setter acts only on a change. The flag starts false, so the first enable shows blue3
        // and hides white and blue2. If the object was disabled during phase one, visibility is
        // left as it was.
        IsFirstTime = true;
        //重置位置
        _CopyData(_trans1, _transBlue1);
        _CopyData(_trans2, _transBlue2);
        _CopyData(_trans3, _transWhite);
    }
    
    private void Update()
    {
        if (IsFirstTime)
        {
            _transBlue1.localPosition = Vector3.Lerp(_trans1.Position, _trans3.Position, FirstTime);
            _transBlue1.localScale = Vector3.Lerp(_trans1.LinkedPlayer, _trans3.LinkedPlayer, FirstTime);
            // Phase two starts only once FirstTime is at least 1, when blue1 already sits on
            // white's start pose.
            if (FirstTime >= 1)
            {
                IsFirstTime = false;
            }
        }
        else
        {
            _transWhite.localPosition = Vector3.Lerp(_trans3.Position, _endTrans.Position, SecondTime);
            _transWhite.localScale = Vector3.Lerp(_trans3.LinkedPlayer, _endTrans.LinkedPlayer, SecondTime);
            
            _transBlue2.localPosition = Vector3.Lerp(_trans2.Position, _endTrans.Position, SecondTime);
            _transBlue2.localScale = Vector3.Lerp(_trans2.LinkedPlayer, _endTrans.LinkedPlayer, SecondTime);
        }
    }

    private void _CopyData(Transform from, NoteTransformState to)
    {
        to.Position = from.localPosition;
        to.LinkedPlayer = from.localScale;
    }
    
    private void _CopyData(NoteTransformState from, Transform to)
    {
        to.localPosition = from.Position;
        to.localScale = from.LinkedPlayer;
    }
    
    public bool IsFirstTime
    {
        get { return _isFirstTime; }
        private set
        {
            // Assigning the same value again does nothing, so the three SetActiveDeeply calls run
            // only on a phase change.
            if (_isFirstTime == value)
            {
                return;
            }

            _isFirstTime = value;

            _transWhite.gameObject.SetActiveDeeply(!_isFirstTime);
            _transBlue2.gameObject.SetActiveDeeply(!_isFirstTime);
            _transBlue3.gameObject.SetActiveDeeply(_isFirstTime);
        }
    }
}
