/*
 * Track-select pane: the arrows cycle through tracks, the selected button and preview update, and
 * the race or unlock button shows by lock state. RaceAction writes the track into Global.raceData,
 * which must already exist, then hands off to MenuController.ContinueFromTrackSelect. Lock state
 * is refreshed on each selection and on the premium-unlock event.
 */
using System;
using UnityEngine;

public class TrackSelectPane : Pane, IEscapeBackable {

	public TextMesh trackNameDisplay;
	
	/// <summary>
	/// Indexed by the same track number as tracks, so it needs an entry for each track.
	/// </summary>
	public Renderer[] buttonRenderers;
	public Renderer currentButtonRenderer;
	public Material buttonSelectedMat;
	public Material buttonUnselectedMat;
	int selectedTrackNum;
	int trackCount;
	
	bool isReverse;
	
	public Renderer trackOverview;

	public GameObject raceButton;
	public GameObject unlockButton;
	/// <summary>
	/// Set when a race starts so escape can no longer go back to car select.
	/// </summary>
	private bool isLoading;

	public TrackSelectInfo[] tracks;
	
	void Awake()
	{
		trackCount = tracks.Length;

		// Selecting track 0 here sets the highlight, name, preview and lock buttons before the
		// pane is first shown.
		SelectTrack(0);

		PlayerData.PremiumUnlockedEvent += RefreshLockStatus;
	}

	private void OnDestroy()
	{
		PlayerData.PremiumUnlockedEvent -= RefreshLockStatus;
	}

	void OnEnable()
	{
		EscapeButtonHandler.Register(this);
	}

	void OnDisable()
	{
		EscapeButtonHandler.Deregister(this);
	}
	
	void SelectTrack(int trackNum)
	{
		selectedTrackNum = trackNum;
		if(currentButtonRenderer != null)
		{
			currentButtonRenderer.material = buttonUnselectedMat;
		}
		// The previous button was reset just above, so only one button carries the selected
		// material.
		currentButtonRenderer = buttonRenderers[selectedTrackNum];
		currentButtonRenderer.material = buttonSelectedMat;
		
		trackNameDisplay.text = tracks[selectedTrackNum].displayName;
		
		trackOverview.material = tracks[selectedTrackNum].overviewMat;

		RefreshLockStatus();
	}

	public void TrackSelectAction(int trackNum)
	{
		SelectTrack(trackNum);
	}
	
	void RaceAction()
	{
		TrackSelectInfo ti = tracks[selectedTrackNum];

		Global.raceData.trackInfo = new TrackInfo(ti.track, ti.isReverse, true);
		Global.raceData.trackInfo.additionalParam = ti.additionalParam;

		// Cut down race if its a training
		if(PlayerData.trainingRaces > 0)
		{
			Global.raceData.trackInfo.lapOverride = 1;
			Global.raceData.EqualizeOpponents();
		}

		// Set up Desert to have an AI increase for more racers
		if(ti.track == TrackInfo.Track.Desert)
		{
			// Array.Resize cuts the car list or pads it with empty slots: additionalParam 4 leaves
			// one car, any other value four.
			if(ti.additionalParam != 4)
			{
				Array.Resize(ref Global.raceData.carInfos, 4);
			}
			else
			{
				Array.Resize(ref Global.raceData.carInfos, 1);
			}
		}

		if(AdColonyInstantVideo.instance != null)
		{
			AdColonyInstantVideo.instance.LockShow();
		}

		// Unable to race back after this call, load starts
		isLoading = true;
		MenuController.instance.ContinueFromTrackSelect();
	}

	void BackAction()
	{
		MenuController.instance.BackFromTrackSelect();
	}

	void RefreshLockStatus()
	{
		// RaceAction does not check locks; hiding the race button here is what stops locked tracks
		// from being raced.
		if(PlayerData.IsTrackUnlocked(selectedTrackNum))
		{
			raceButton.SetActive(true);
			unlockButton.SetActive(false);
		}
		else
		{
			unlockButton.SetActive(true);
			raceButton.SetActive(false);
		}
	}
	
	void TrackLeftAction()
	{
		int newVal = selectedTrackNum - 1;
		// Wraps around: with 5 tracks, left from 0 goes to 4, and right from 4 goes to 0.
		if(newVal < 0)
		{
			newVal = trackCount - 1;
		}
		SelectTrack(newVal);
	}
	
	void TrackRightAction()
	{
		int newVal = selectedTrackNum + 1;
		if(newVal > trackCount - 1)
		{
			newVal = 0;
		}
		SelectTrack(newVal);
	}

	public void EscapeButtonAction()
	{
		if(!isLoading)
		{
			BackAction();
		}
	}
}
