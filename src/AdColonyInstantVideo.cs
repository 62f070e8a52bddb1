/*
 * Slides a video-ad offer panel between its starting local position and an anchor offset along x,
 * driven by two flags: canShow (allowed and connected) and hasAd (an ad is available). Each setter
 * updates its flag and calls Refresh, which shows the panel when both flags are true and it is not
 * yet visible, and otherwise snaps it back. When a tween finishes, SetVisibleState updates shown,
 * tells AdditionalCars to swap its buttons and starts the child shine effects. The static
 * canChangeState flag freezes both setters.
 */
using UnityEngine;
using LegacySystem.IO;

public class ADCVideoZone
{
	public ADCVideoZoneType zoneType;
	public string zoneId = string.Empty;
	
	public ADCVideoZone(string newZoneId, ADCVideoZoneType newVideoZoneType)
	{
		zoneId = newZoneId;
		zoneType = newVideoZoneType;
	}
}

public class AdColonyInstantVideo : MonoBehaviour
{
	/// <summary>
	/// Shared by all instances: while false, SetCanShow and SetHasAd return without changing state
	/// or calling Refresh.
	/// </summary>
	public static bool canChangeState = true;
	public static AdColonyInstantVideo instance;

	public float xMoveOffset = 0;
	/// <summary>
	/// Becomes true only when a show tween completes; AdditionalCars reads it to choose between its
	/// watch and buy buttons.
	/// </summary>
	public bool shown = false;
	private bool isMoving = false;
	private GameObject targetAnchor;
	private Vector3 initPos;

	public TextMesh rewardText;

	// Use this for initialization
	void Awake()
	{

		instance = this;

		// Keeps the parent alive across scene loads, so the anchor created below as a sibling
		// survives with it.
		DontDestroyOnLoad(transform.parent.gameObject);
		
		
		// Captured before any tween runs so that Hide can return the panel here.
		initPos = transform.localPosition;
		
		
		targetAnchor = new GameObject("TargetAnchor");
		targetAnchor.transform.parent = transform.parent.transform;

		// The anchor sits xMoveOffset along x from the start; for example, start x 200 with offset
		// -300 gives target x -100, which Show tweens to in local space.
		targetAnchor.transform.localPosition = new Vector3(transform.localPosition.x + xMoveOffset, transform.localPosition.y, transform.localPosition.z);

		// Seeds ad availability; canShow stays false until SetCanShow or InterntetConnection
		// enables it, so nothing appears yet.
		hasAd = AdColonyManager.CanShowAd();
	}

	private bool canShow = false, hasAd = false, isVisible = false;
	private bool shouldShow = false;
	
	/// <summary>
	/// A disconnect clears canShow but leaves shouldShow, so a reconnect restores the panel only if
	/// it was requested before; the disconnect branch ignores canChangeState.
	/// </summary>
	public void InterntetConnection(bool value)
	{
		if (!value)
		{
			canShow = false;
			Refresh();
		}
		else if (shouldShow)
		{
			SetCanShow(true);
		}
	}

	public void SetCanShow(bool canShow)
	{
		if (!canChangeState)
		{
			return;
		}
		this.canShow = canShow;
		shouldShow = canShow;
		Refresh();
	}
	
	public void SetHasAd(bool hasAd)
	{
		if (!canChangeState)
		{
			return;
		}
		this.hasAd = hasAd;
		Refresh();
	}
	
	public void Refresh()
	{
		if (canShow && hasAd)
		{
			if (!isVisible)
			{
				// Shows only while at least one of the four keys still reads "0", which is also
				// what a missing key returns.
				if (SecurePrefs.GetString("AdditionalCar6", "0") == "0" ||
				    SecurePrefs.GetString("AdditionalCar7", "0") == "0" ||
				    SecurePrefs.GetString("AdditionalCar8", "0") == "0" ||
				    SecurePrefs.GetString("AdditionalCar9", "0") == "0")
				{
					Show();
				}
				
			}
			
		}
		else
		{
			// Losing either flag snaps the panel back at once instead of animating it.
			if (isVisible)
			{
				Hide(true);
			}
			
		}
	}
	
	/// <summary>
	/// isVisible is set now so that repeated Refresh calls do not restart the tween, while shown
	/// flips only when oncomplete runs SetVisibleState(true).
	/// </summary>
	public void Show()
	{
		isVisible = true;
		iTween.Stop(this.gameObject);
		iTween.MoveTo(this.gameObject, iTween.Hash("position", targetAnchor.transform.localPosition, "islocal", true, "time", 1f, "easetype", iTween.EaseType.easeOutBack, "oncompletetarget", this.gameObject, "oncomplete", "SetVisibleState", "oncompleteparams", true));
		isMoving = true;
	}
	
	/// <summary>
	/// iTween calls this by name as the oncomplete handler of both tweens, so renaming it breaks
	/// both.
	/// </summary>
	void SetVisibleState(bool state)
	{
		shown = state;
		isMoving = false;
		if (AdditionalCars.instance != null) AdditionalCars.instance.RefreshState();
		if (shown)
		{
			ShineAdColony[] shines = GetComponentsInChildren<ShineAdColony>();
			for (int i = 0; i < shines.Length; i++)
			{
				// The started check keeps a second self-rescheduling shine loop from starting on a
				// child that already runs one.
				if (!shines[i].started) shines[i].StartShining();
			}
		}
	}
	
	/// <summary>
	/// An instant hide snaps back and runs SetVisibleState(false) at once.
	/// </summary>
	public void Hide(bool instant)
	{
		iTween.Stop(this.gameObject);
		isVisible = false;
		if (!instant)
		{
			iTween.Stop(this.gameObject);
			// Animated hide: shown stays true until this tween finishes and calls
			// SetVisibleState(false).
			iTween.MoveTo(this.gameObject, iTween.Hash("position", initPos, "islocal", true, "time", 1f, "easetype", iTween.EaseType.easeInBack, "oncompletetarget", this.gameObject, "oncomplete", "SetVisibleState", "oncompleteparams", false));
			isMoving = true;
		}
		else
		{
			gameObject.transform.localPosition = initPos;
			SetVisibleState(false);
		}
	}

	public void CheckAgain()
	{
		SetCanShow(true);
	}
	
	/// <summary>
	/// Hide resets the panel first, then SetCanShow(false) clears both canShow and shouldShow so
	/// that a reconnect will not bring it back; if canChangeState is false, that last step does
	/// nothing.
	/// </summary>
	public void LockShow()
	{
		CancelInvoke();
		Hide(true);
		SetCanShow(false);
	}
	
	/// <summary>
	/// The instant hide makes shown false and refreshes AdditionalCars before the ad is requested.
	/// </summary>
	public void PlayVideo()
	{
		Hide(true);
		AdColonyManager.ShowAd();
	}

	private void SetReward()
	{
	}
}
