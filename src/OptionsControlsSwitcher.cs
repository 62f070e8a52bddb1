/*
 * Moves the selection underlay to swipeX or tiltX to match Options.SteeringWithGyro, refreshing
 * whenever the object is enabled and after each choice.
 */
using UnityEngine;

public class OptionsControlsSwitcher : MonoBehaviour {

	public float swipeX;
	public float tiltX;
	
	//Transforms to turn on/off for controls
	public Transform selectedUnderlay;
	
	void OnEnable()
	{
		Refresh();
	}
	
	private void Refresh()
	{
		if(!Options.SteeringWithGyro)
		{
			selectedUnderlay.SetLocalPositionX(swipeX);
		}
		else
		{
			selectedUnderlay.SetLocalPositionX(tiltX);
		}
	}
	
	private void SwipeChosenAction()
	{
		Options.SteeringWithGyro = false;
		Refresh();
	}
	
	private void TiltChosenAction()
	{
		Options.SteeringWithGyro = true;
		Refresh();
	}
}
