/*
 * Implements a press-and-hold hint on an NGUI object. OnPress enables the component and records
 * the press position. Update then checks each frame that the press is still held within
 * cancelThreshold of that point. After hintDelta seconds it calls onHint once. After
 * removePressDelta seconds it clears the pressed object of the matching UICamera touch. Once both
 * are done, or the press moves off or ends, the component resets and disables itself.
 */
using System;
using UnityEngine;

public class UIHintListener : MonoBehaviour
{
    public Vector2 cancelThreshold = new Vector2(15, 15);
    public float hintDelta;
    public float removePressDelta = 1f;
    public bool removePressEvent = true;

    private Vector2 pressPos;
    public System.Action onHint;
    float hintCountDown;
    float removePressCountDown;
    bool hintTriggered;
    bool pressEventRemoved;

    /// <summary>
    /// Reuses an existing listener on the object if there is one and replaces its callback.
    /// </summary>
    public static void AttachHint(GameObject go, System.Action onhint)
    {
        UIHintListener hintEventReceiver = go.GetComponent<UIHintListener>();
        if (hintEventReceiver == null)
            hintEventReceiver = go.AddComponent<UIHintListener>();
        hintEventReceiver.onHint = onhint;
    }

    // Update is called once per frame
    void Update()
    {
        bool totalCancel = true;
        int cancelIdx = -1;

        // The first touch within the threshold on both axes keeps the hold alive. Its index is
        // remembered for clearing the press later.
        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; ++i)
            {
                Touch touch = Input.GetTouch(i);
                if (Mathf.Abs(pressPos.x - touch.position.x) < cancelThreshold.x)
                {
                    if (Mathf.Abs(pressPos.y - touch.position.y) < cancelThreshold.y)
                    {
                        totalCancel = false;
                        cancelIdx = i;
                        break;
                    }
                }
            }
        }
        // Mouse button 0 is checked only when no touch matched. A mouse hold leaves cancelIdx at
        // -1, so the later step marks the press removed without clearing anything.
        if (totalCancel)// no touch available, check mouse
        {
            if (Input.GetMouseButton(0))
            {
                if (Mathf.Abs(pressPos.x - Input.mousePosition.x) < cancelThreshold.x)
                {
                    if (Mathf.Abs(pressPos.y - Input.mousePosition.y) < cancelThreshold.y)
                    {
                        totalCancel = false;
                    }
                }
            }
        }

        // check cancell
        if (totalCancel)
        {
            _DisableListener();
        }
        else
        {
            _DecreseCountDown(Time.deltaTime);
            // check hint trigger
            if (!hintTriggered && hintCountDown <= 0)
            {
                onHint();
                hintTriggered = true;
            }
            // check cancel press
            if (!pressEventRemoved && removePressCountDown <= 0)
            {
                if (cancelIdx >= 0)
                {
                    UICamera.TouchInfo touch = UICamera.GetTouch(cancelIdx);
                    if (touch != null)
                    {
                        touch.pressed = null;
                    }
                }
                pressEventRemoved = true;
            }
        }

        // disable self
        if (hintTriggered && pressEventRemoved)
        {
            _DisableListener();
        }
    }

    void _DecreseCountDown(float delta)
    {
        hintCountDown -= delta;
        removePressCountDown -= delta;
    }

    /// <summary>
    /// A null onHint counts as already triggered, and removePressEvent false counts as already
    /// removed, so those steps are skipped.
    /// </summary>
    void _ResetCountDown()
    {
        hintCountDown = hintDelta;
        removePressCountDown = removePressDelta;
        hintTriggered = onHint == null;
        pressEventRemoved = !removePressEvent;
    }

    void _DisableListener()
    {
        _ResetCountDown();
        enabled = false;
    }

    /// <summary>
    /// On release, the listener disables itself whether or not the hint fired.
    /// </summary>
    void OnPress(bool press)
    {
        if (press)
        {
            pressPos = UICamera.currentTouch.pos;
            _ResetCountDown();
            enabled = true;
        }
        else
        {
            hintCountDown = hintDelta;
            _DisableListener();
        }
    }
}
