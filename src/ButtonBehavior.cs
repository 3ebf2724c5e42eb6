/*
 * Tracks whether a button is held. Touch-begin stores TouchController.curentTouch in touch2Watch
 * and sets isPressed. Touch-end clears isPressed and resets touch2Watch to NOTHINGTOWATCH. With
 * isDebugMode on, each touch phase is logged.
 */
using UnityEngine;

public class ButtonBehavior : TouchController
{
    public bool isDebugMode;
    public bool isPressed;

    private void Awake()
    {
    }

    public override void OnTuchBegan()
    {
        IfDebug("Began");
        touch2Watch = TouchController.curentTouch;
        isPressed = true;
    }

    public override void OnTuchMovedAnywhere()
    {
        IfDebug("Moved");
    }

    public override void OnTuchStayedAnywhere()
    {
        IfDebug("Stayed");
    }

    public override void OnTouchEndedAnywhere()
    {
        isPressed = false;
        IfDebug("Ended");
        touch2Watch = TouchController.NOTHINGTOWATCH;
    }

    private void IfDebug(string message)
    {
        if (isDebugMode)
        {
            Debug.Log(message);
        }
    }
}
