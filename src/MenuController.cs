/*
 * Runs the main menu scene and moves the player between the main, car-select and track-select
 * panes, tracking the shown one in currentPane. Popups and panes reach it through the static
 * instance to report choices. Starting a race stops the music, notifies the ad manager and fades
 * in the loading overlay, whose callback loads the chosen track's scene asynchronously. Awake
 * subscribes to the premium-unlock event and OnDestroy unsubscribes, so the unlock button stays
 * current only while this object lives.
 */
using UnityEngine;

public class MenuController : MonoBehaviour, IEscapeBackable
{
	public GameObject optionsPage;
	public GameObject creditsPage;
	public GameObject storePage;
	public GameObject unlockButton;
	public GameObject exitOverlay;

	public Pane mainPane;
	public CarSelectPane carSelectPane;
	public TrackSelectPane trackSelectPane;

	/// <summary>
	/// Starts as mainPane in Awake and is changed only by SwitchToPane, which relies on it to know
	/// which pane to hide.
	/// </summary>
	private Pane currentPane;

	public GameObject gcDeniedPopup;
	public GameObject noNetPopup;
	public GameObject noNetPopupGeneral;

	public PopupControls controlsPopup;
	public PopupGPS gpsPopup;

	/// <summary>
	/// Set in Awake; popup and pane callbacks dereference it, so they work only after this Awake
	/// has run.
	/// </summary>
	public static MenuController instance = null;
	/// <summary>
	/// Set by ControlsChosen for the quick training race and cleared in Start when the menu loads
	/// again.
	/// </summary>
	public static bool isTrialRace;

	private void Awake()
	{
		instance = this;
		
		Global.Init();
		carSelectPane.Init();

		//Rating register
		RatingAndroid.SetCallbackName(gameObject.name);

		Application.targetFrameRate = 30;

		currentPane = mainPane;

		// The escape handler and banner are set up only once Loader.loaderDone is true, while
		// OnDestroy deregisters in every case.
		if(Loader.loaderDone)
		{
			EscapeButtonHandler.Register(this);
			AdManager.ShowBanner();
		}

		ListenForEvents();

		gpsPopup.Init();	// Register to receive events

        if (AdLoader.adLoader != null)
        {
            DestroyImmediate(AdLoader.adLoader);
        }

		//Show main pane if not already active
		if (!currentPane.IsActive())
		{
			mainPane.Toggle(true);
		}

		if(Loader.instance == null)
		{
			//Enable shows again if this is second load
			AdColonyInstantVideo.instance.SetCanShow(true);
		}
	}
	
	private void Start()
	{
		if(isTrialRace)
		{
			isTrialRace = false;
		}

		// Same test as RefreshLockButton; this covers the state at load and the premium event
		// covers later purchases.
		unlockButton.SetActive(!PlayerData.premiumVersion);
		
		Global.LateInit();

		GoogleUniversalAnalytics.Instance.sendAppScreenHit("Menu");

		AudioControl.instance.StartMusic();
	}

	public void ButtonPressed (string option)
	{

	}

	private void OnDestroy()
	{
		EscapeButtonHandler.Deregister(this);
		UnlistenFromEvents();
	}

	private void InitGameServicesIfAdFailed()
	{
		GameServices.Init ();
	}

	/// <summary>
	/// Hides the current pane before showing the next and only then records it; passing the current
	/// pane hides and reshows it.
	/// </summary>
	private void SwitchToPane(Pane nextPane)
	{
		currentPane.Toggle(false);
		nextPane.Toggle(true);
		currentPane = nextPane;
	}
	
	// Controls Popup
	public void ControlsChosen()
	{
		// With training races left, the car and track choices are skipped: raceData is built for a
		// fixed car on Monza and loading starts at once.
		if (PlayerData.trainingRaces > 0)
		{
			// Do quick race
			isTrialRace = true;
			Global.raceData = new RaceData(new CarInfo(CarModel.Tsunami, 1),0);
			Global.raceData.trackInfo = new TrackInfo(TrackInfo.Track.Monza, false, true);
			StartLoadingGame();
			AdColonyInstantVideo.instance.LockShow();
		}
		else
		{
			SwitchToCarSelect();
		}
	}

	public void ControlsCancelled()
	{
		controlsPopup.Toggle(false);
		Analytics.gua.sendEventHit("Main", "Main", null, -1);
	}

	// Car Select
	public void SwitchToCarSelect()
	{
		// Closes the controls popup if ControlsChosen was reached from it, so it does not stay
		// open over the car-select pane.
		if(controlsPopup.IsActive())
		{
			controlsPopup.Toggle(false);
		}
		SwitchToPane(carSelectPane);
		Analytics.gua.sendEventHit("Car Select", "Car Select", null, -1);
	}

	public void BackFromCarSelect()
	{
		SwitchToPane(mainPane);
		Analytics.gua.sendEventHit("Main", "Main", null, -1);
	}

	public void ContinueFromCarSelect()
	{
		SwitchToPane(trackSelectPane);
		Analytics.gua.sendEventHit("Track Select", "Track Select", null, -1);
	}

	// Track Select
	public void BackFromTrackSelect()
	{
		SwitchToPane(carSelectPane);
		Analytics.gua.sendEventHit("Car Select", "Car Select", null, -1);
	}

	public void ContinueFromTrackSelect()
	{
		// Offline, the no-net popup is shown once; its continue button sets the static
		// PopupNoNet.hasBeenIgnored and calls back here, so the second pass loads, and later races
		// skip the popup while that flag stays set.
		if(!Device.IsConnected())
		{
			if(PopupNoNet.hasBeenIgnored)
			{
				StartLoadingGame();
			}
			else
			{
				noNetPopup.SetActive(true);
			}
		}
		else
		{
			StartLoadingGame();
		}
	}

	private void StartLoadingGame()
	{
		// LoadGame is handed to LoadingOverlay.FadeIn as a callback rather than called here, so
		// the scene load is left to the overlay.
		AudioControl.instance.StopMusic();

		// Do interstitial
		AdManager.GameWillStart();

		// Wait for ad to finish
		LoadingOverlay.FadeIn(LoadGame);
	}

	private void LoadGame()
	{
		// Needs Global.raceData.trackInfo already filled, by ControlsChosen or
		// TrackSelectPane.RaceAction.
		Application.backgroundLoadingPriority = ThreadPriority.Low;
		Application.LoadLevelAsync(Global.raceData.trackInfo.GetTrackLevelName());
	}

	public void ShowStore()
	{
		storePage.SetActive(true);
		Analytics.gua.sendEventHit("Store", "Store", null, -1);
	}

	/// <summary>
	/// Re-sends the screen hit for whichever pane is under the store; if none is active, nothing is
	/// sent.
	/// </summary>
	public void StoreHidden()
	{
		if(mainPane.IsActive())
		{
			Analytics.gua.sendEventHit("Main", "Main", null, -1);
		}
		else if(carSelectPane.IsActive())
		{
			Analytics.gua.sendEventHit("Car Select", "Car Select", null, -1);
		}
		else if(trackSelectPane.IsActive())
		{
			Analytics.gua.sendEventHit("Track Select", "Track Select", null, -1);
		}
	}

	private void RefreshLockButton()
	{
		unlockButton.SetActive(!PlayerData.premiumVersion);
	}


/***** BUTTON ACTIONS (called by ButtonWithSound and Exit Game) *****/
	private void PlayAction()
	{
		//device is mobile displaying main menu.
		if (Application.platform == RuntimePlatform.OSXEditor || SystemInfo.supportsGyroscope || SystemInfo.supportsAccelerometer)
		{
			// Devices reporting a gyroscope or accelerometer, and the OSX editor, first pick swipe
			// or tilt steering; others go straight to car select.
			controlsPopup.Toggle(true);
			Analytics.gua.sendEventHit("Controls Select", "Controls Select", null, -1);
		}
		else
		{
			SwitchToCarSelect();
		}
	}

	private void OptionsAction()
	{
		// Toggles the page, so one call opens it and the next closes it; settings are saved only
		// on the closing call.
		optionsPage.SetActive(!optionsPage.activeSelf);

		//Save in case they changed a setting
		if(!optionsPage.activeSelf)
		{
			Options.Save();
			Analytics.gua.sendEventHit("Main", "Main", null, -1);
		}
		else{
			Analytics.gua.sendEventHit("Options", "Options", null, -1);
		}
	}

	private void CreditsAction()
	{
		// Opening credits reports EnteredShop and blocks instant videos; closing reverses both,
		// keeping the calls paired.
		creditsPage.SetActive(!creditsPage.activeSelf);

		if(!creditsPage.activeSelf)
		{
			AdManager.LeftShop();
			AdColonyInstantVideo.instance.SetCanShow(true);
			Analytics.gua.sendEventHit("Main", "Main", null, -1);
		}
		else{
			AdManager.EnteredShop();
			AdColonyInstantVideo.instance.SetCanShow(false);
			Analytics.gua.sendEventHit("Credits", "Credits", null, -1);
		}
	}
	
	private void RankingAction()
	{
		if(GameServices.IsPlayerAuthenticated())
		{
			GameServices.ShowLeaderboards();
		}
		else
		{
			GameServicesNotAuthd();
			// Stores this method in GameServices.authAction so the leaderboard request can be run
			// again after authentication.
			GameServices.authAction = RankingAction;
		}
	}
	
	private void AchievsAction()
	{
		if(GameServices.IsPlayerAuthenticated())
		{
			GameServices.ShowAchievements();
		}
		else
		{
			GameServicesNotAuthd();
			GameServices.authAction = AchievsAction;
		}
	}
	
	private void GameServicesNotAuthd ()
	{
			//Try again
			GameServices.AuthenticatePlayer();
	}
	
	private void UnlockAction()
	{
		ShowStore();
	}

/***** EVENTS *****/

	private void ListenForEvents()
	{
		PlayerData.PremiumUnlockedEvent += RefreshLockButton;
	}

	private void UnlistenFromEvents()
	{
		PlayerData.PremiumUnlockedEvent -= RefreshLockButton;
	}

	private void ConfirmExitAction()
	{
		Application.Quit();
	}

	private void CancelExitAction()
	{
		exitOverlay.SetActive(false);
	}

	public void EscapeButtonAction()
	{
		// Closes at most one layer per press: credits first, then options, and only with neither
		// open does it toggle the exit overlay.
		if(creditsPage.activeSelf)
		{
			CreditsAction();
		}
		else if(optionsPage.activeSelf)
		{
			OptionsAction();
		}
		else
		{
			exitOverlay.SetActive(!exitOverlay.activeSelf);
		}
	}
}
