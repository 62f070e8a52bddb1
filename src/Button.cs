/*
 * Calls the method named methodToCall on control when this Touchable receives a touch-down.
 */
using UnityEngine;

public class Button : Touchable
{
    public MonoBehaviour control = null;
    public string methodToCall;

    public override void OnTouchDown()
    {
        // control must be assigned, and methodToCall must name a method on it that takes no
        // parameters.
        control.Invoke(methodToCall, 0f);
    }
}
