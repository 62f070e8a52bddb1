/*
 * Touch target for one track that plays the button sound and selects trackNum in the pane.
 */
using UnityEngine;

public class TrackSelectButton : Touchable {
	public TrackSelectPane control;
	public int trackNum;
	
	public override void OnTouchDown()
	{
		AudioControl.instance.Play(SoundType.Button);
		control.TrackSelectAction(trackNum);
	}
}
