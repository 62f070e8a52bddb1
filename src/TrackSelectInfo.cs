/*
 * Per-track data read by TrackSelectPane to label, preview and build the race's TrackInfo.
 */
using UnityEngine;

public class TrackSelectInfo : MonoBehaviour {	
	public string displayName;
	public TrackInfo.Track track;
	public bool isReverse;
	public Material overviewMat;
	public int additionalParam;
}
