/*
 * One selectable button on the vote screen. A click, or a digit key matching the button's index,
 * tells the current vote state which player was chosen and checks this button's checkbox.
 */
using System;
using UnityEngine;

public class MBVote : MonoBehaviour
{
    /// <summary>
    /// Reads the state when the component is created, then again in Start. The cast gives null if
    /// the current state is not a DanceVoteController.
    /// </summary>
    private Activities.DanceVoteController _vba = Activities.CourseController.Instance.GetCurrentState() as Activities.DanceVoteController;

    // Event::::::::::::::::::::::::::::::::::
    private void Start()
    {
        _vba = Activities.CourseController.Instance.GetCurrentState() as Activities.DanceVoteController;
    }

    // Update is called once per frame
    private void Update()
    {
        // Either the number-row digit or the keypad digit for this button selects it.
        if (Input.GetKeyDown(_key1) || Input.GetKeyDown(_key2))
        {
            _vba.SetLocalPlayerId(PlayerID);
            _Checked();
        }
    }

    private void OnMouseDown()
    {
        _vba.SetLocalPlayerId(PlayerID);
        _Checked();
    }

    private void _Checked()
    {
        // Each checkbox under the same radio root is set so it cannot be unchecked to none, and
        // then this one is checked.
        GetComponent<UICheckbox>().radioButtonRoot.GetComponentsInChildren<UICheckbox>().ForEach(obj =>
        {
            obj.optionCanBeNone = false;
        });
        GetComponent<UICheckbox>().isChecked = true;
    }

    // Implementation::::::::::::::::::::::::::
    
    public long PlayerID
    {
        get;
        set;
    }

    private int _index;
    public int Index
    {
        get { return _index; }
        set
        {
            _index = value;
            // KeyCode digits are consecutive, so index 0 binds Alpha1 and Keypad1, and index 2
            // binds Alpha3 and Keypad3.
            _key1 = KeyCode.Alpha1 + Index;
            _key2 = KeyCode.Keypad1 + Index;
        }
    }
    private KeyCode _key1;
    private KeyCode _key2;

    private GameObject _buttonStart;
}
