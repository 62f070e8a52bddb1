/*
 * A touch button whose isPressed is true while touched; with keepPressed set it stays true,
 * because both Awake and release reset it to keepPressed.
 */
using UnityEngine;

public class BoolButton : MultiTouchable
{
	public bool isPressed = false;
	public bool keepPressed = false;

	void Awake()
	{
		isPressed = keepPressed;
	}

	public override void OnTouchUp()
	{
		isPressed = keepPressed;
	}
	
	public override void OnTouchDown(Vector2 touchPosition)
	{
		isPressed = true;
	}

}
