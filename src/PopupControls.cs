/*
 * Asks whether to steer by swipe or tilt, stores the choice in Options.SteeringWithGyro and hands
 * off to MenuController.ControlsChosen; escape counts as cancel, and the popup is registered with
 * the escape handler only while enabled.
 */
using UnityEngine;

public class PopupControls : MonoBehaviour, IEscapeBackable
{
	public void Toggle(bool enable)
	{
		gameObject.SetActive(enable);
	}
	
	public bool IsActive()
	{
		return gameObject.activeSelf;
	}

	// Buttons

	private void SwipeAction()
	{
		Options.SteeringWithGyro = false;
		Continue();
	}

	private void TiltAction()
	{
		Options.SteeringWithGyro = true;
		Continue();
	}

	private void Continue()
	{
		MenuController.instance.ControlsChosen();
	}

	private void OnEnable()
	{
		EscapeButtonHandler.Register(this);
	}

	private void OnDisable()
	{
		EscapeButtonHandler.Deregister(this);
	}

	private void CancelAction()
	{
		MenuController.instance.ControlsCancelled();
	}

	public void EscapeButtonAction()
	{
		CancelAction();
	}
}
