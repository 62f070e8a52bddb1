/*
 * Calls the method named methodToCall on control when this object's collider is clicked.
 */
using UnityEngine;

public class ButtonNew : MonoBehaviour
{
    public MonoBehaviour control = null;
    public string methodToCall;

    private void OnMouseDown()
    {
        // OnMouseDown only fires on an object with a Collider; control must not be null.
        control.Invoke(methodToCall, 0f);
    }
}
