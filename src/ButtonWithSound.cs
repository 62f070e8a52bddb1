/*
 * Plays its configured SoundType through the shared AudioControl on every touch down.
 */
using UnityEngine;

public class ButtonWithSound : Button
{
    public SoundType type = SoundType.Button;

	public override void OnTouchDown ()
	{
		base.OnTouchDown ();
		AudioControl.instance.Play(type);
	}
}
