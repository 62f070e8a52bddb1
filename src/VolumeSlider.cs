/*
 * Volume slider that maps the touch's x between startX and endX to a 0–1 volume written into
 * Options.MusicVolume or Options.SoundVolume.
 */
using UnityEngine;

public class VolumeSlider : Touchable {

	public bool isMusic;
	public float startX;
	public float endX;

	private float length;
	private float currentVolume;

	private Transform indicator;

	public Camera mainCam;
	
	private void Awake()
	{
		indicator = transform;

		length = endX - startX;

		// Read in Awake so Start can place the indicator at the stored volume.
		currentVolume = isMusic ? Options.MusicVolume : Options.SoundVolume;
	}

	private void Start()
	{
		SetIndicatorForCurrentVolume();
	}

	private void SetIndicatorForCurrentVolume()
	{
		// Inverse of the drag mapping: with startX -1 and endX 1, volume 0.5 puts the indicator at
		// x 0.
		indicator.SetLocalPositionX(currentVolume * length + startX);
	}
	
	void ChangeVolume(float vol)
	{
		currentVolume = vol;
		if(isMusic)
		{
			Options.MusicVolume = currentVolume;
		}
		else
		{
			Options.SoundVolume = currentVolume;
		}
	}
	
	public override void OnTouchDrag()
	{
		Vector3 mouseCoors = mainCam.ScreenToWorldPoint(Input.mousePosition);
		// Clamp01 keeps drags past either end at 0 or 1; each drag writes straight into Options,
		// and saving is left to OptionsAction in MenuController.
		ChangeVolume(Mathf.Clamp01((mouseCoors.x - startX)/length));
		SetIndicatorForCurrentVolume();
	}
	
	public override void OnTouchUp()
	{
	}
}
