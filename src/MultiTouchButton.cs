/*
 * Calls the method named methodToCall on control when this MultiTouchable receives a touch-down.
 * The touch position is ignored.
 */
using TouchScript;
using UnityEngine;

public class MultiTouchButton : MultiTouchable
{
    public MonoBehaviour control = null;
    public string methodToCall;

    public override void OnTouchDown(Vector2 touchPosition)
    {
        control.Invoke(methodToCall, 0f);
    }
}
