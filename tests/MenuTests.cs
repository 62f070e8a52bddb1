/*
 * Scripted menu scenarios: each fact hands a static method by name to Fresh.Run, which starts the
 * game with Fresh.Start, drives it with text commands, and checks the scene, the loaded level and
 * the global race data. Cmd wraps the command channel so a scenario reads as a list of taps,
 * waits, drags and loads, and it looks up objects by name. Scenarios that need a restart store
 * Fresh.data in AppContext during the first run and pass it back as the data folder of the second
 * Start.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Host commands that must all succeed, and what is on screen.
/// </summary>
static class Cmd
{
	/// <summary>
	/// Sends the commands in order; any non-empty reply from Fresh.Do fails the assertion, and the
	/// remaining commands are not sent.
	/// </summary>
	public static void Run(params string[] commands)
	{
		foreach (string c in commands)
		{
			Assert.Equal("", Fresh.Do(c));
		}
	}

	/// <summary>
	/// True when Fresh.Find returns an object for the name; the scenarios use it to see whether a
	/// popup, pane or button is up.
	/// </summary>
	public static bool On(string name) => Fresh.Find(name) != null;

	public static string Text(string name) => Fresh.Find(name).GetComponent<TextMesh>().text;

	/// <summary>
	/// Local x, relative to the parent, so slider and badge positions compare the same wherever the
	/// parent stands.
	/// </summary>
	public static float X(string name) => Fresh.Find(name).transform.localPosition.x;
}

public class MenuTests
{
	[Fact]
	public void PlayLoadsTheChosenCarAndTrackUnderTheOverlay() => Fresh.Run(typeof(MenuTests), nameof(PlayToRace));

	static void PlayToRace()
	{
		Fresh.Start();
		Cmd.Run("tap SignInCancel", "tap Play", "tap CarRight", "tap CarContinue", "tap Canyon");
		// A raw touch at the Race button's screen point and a single frame, so the state right
		// after the press can be checked before the level switch completes.
		Engine.Touch(TouchPhase.Began, Camera.main.WorldToScreenPoint(Fresh.Find("Race").transform.position));
		Engine.Frame();
		// The overlay is already loading while Main is still the loaded level; the wait then lets
		// Canyon finish, and the overlay instance must still exist afterwards.
		Assert.True(LoadingOverlay.instance.isLoading);
		Assert.Equal("Main", Application.loadedLevelName);
		Cmd.Run("wait 15");
		Assert.Contains("Loaded level Canyon", Fresh.log.ToString());
		Assert.NotNull(LoadingOverlay.instance);
		// A new player's race is a training race: one lap, every opponent in the player's car.
		Assert.Equal(1, Global.raceData.trackInfo.lapOverride);
		Assert.Equal(Enumerable.Repeat(CarModel.Bullet, 4), Global.raceData.carInfos.Select(c => c.model));
	}

	[Fact]
	public void ControlsLeadToTheQuickTrainingRaceOrToCarSelect() => Fresh.Run(typeof(MenuTests), nameof(QuickRace));

	static void QuickRace()
	{
		Fresh.Start(tilt: true);
		// With no training races done, choosing controls closes the controls popup and opens car
		// select; with one done, the tilt choice below skips car select and starts the trial race
		// on Monza with a lone Tsunami.
		PlayerData.trainingRaces = 0;
		Cmd.Run("tap SignInCancel", "tap Play", "tap SwipeControls");
		Assert.False(Cmd.On("PopupControls"));
		Assert.True(Cmd.On("CarSelectPane"));
		PlayerData.trainingRaces = 1;
		Cmd.Run("tap CarBack", "tap Play", "tap TiltControls");
		// Choosing tilt switches steering to the gyro before the race starts.
		Assert.True(Options.SteeringWithGyro);
		Assert.True(MenuController.isTrialRace);
		Assert.Equal("Monza", Application.loadedLevelName);
		Assert.Equal(CarModel.Tsunami, Assert.Single(Global.raceData.carInfos).model);
	}

	[Fact]
	public void OfflineRaceWarnsUntilTheWarningIsIgnoredOnce() => Fresh.Run(typeof(MenuTests), nameof(Offline));

	static void Offline()
	{
		Fresh.Start();
		// Offline, the first Race tap raises the no-network warning instead of loading.
		Cmd.Run("tap SignInCancel", "offline", "tap Play", "tap CarContinue", "tap Race");
		Assert.True(Cmd.On("PopupNoNet"));
		// Cancel keeps the player on Main, and the next Race tap does not load either.
		Cmd.Run("tap NoNetCancel", "tap Race");
		Assert.Equal("Main", Application.loadedLevelName);
		// Back on the warning goes on to Monza; after that the warning is not raised again, so the
		// next try from a reloaded Main loads Monza at once.
		Cmd.Run("back");
		Assert.Equal("Monza", Application.loadedLevelName);
		Cmd.Run("load Main", "tap Play", "tap CarContinue", "tap Race");
		Assert.Equal("Monza", Application.loadedLevelName);
	}

	[Fact]
	public void TracksWrapBothWaysAndLockedOnesOfferTheStore() => Fresh.Run(typeof(MenuTests), nameof(Tracks));

	static void Tracks()
	{
		Fresh.Start();
		// The track list starts on Monza, and TrackLeft wraps to Desert, which TrackRight undoes.
		Cmd.Run("tap SignInCancel", "tap Play", "tap CarContinue", "tap TrackLeft");
		Assert.Equal("Desert", Cmd.Text("TrackName"));
		// A locked track shows TrackUnlock in place of Race; Canyon is open and Country is locked.
		Assert.True(Cmd.On("TrackUnlock") && !Cmd.On("Race"));
		Cmd.Run("tap TrackRight");
		Assert.Equal("Monza", Cmd.Text("TrackName"));
		Cmd.Run("tap Canyon");
		Assert.True(Cmd.On("Race") && !Cmd.On("TrackUnlock"));
		Cmd.Run("tap Country");
		Assert.False(Cmd.On("Race"));
		// Outside training, a Desert entry whose parameter is 4 races the player alone, laps kept.
		PlayerData.premiumVersion = true;
		PlayerData.trainingRaces = 0;
		Fresh.Find("Desert").GetComponent<TrackSelectInfo>().additionalParam = 4;
		// With premium on, Desert can be raced, so tapping it and then Race loads it.
		Cmd.Run("tap Desert", "tap Race");
		Assert.Equal("Desert", Application.loadedLevelName);
		Assert.Single(Global.raceData.carInfos);
		Assert.Equal(0, Global.raceData.trackInfo.lapOverride);
	}

	[Fact]
	public void CarsWrapAndLockedOnesAreWonByVideoOrBought() => Fresh.Run(typeof(MenuTests), nameof(Cars));

	static void Cars()
	{
		Fresh.Start();
		Cmd.Run("tap Play");
		// Stopping the button sound first means the check below sees only what the arrow tap
		// plays.
		AudioControl a = AudioControl.instance;
		a.buttonSound.Stop();
		Cmd.Run("tap CarLeft");
		// One sound a tap: the arrow's own, CarSwap.
		Assert.True(a.magicSound.isPlaying && !a.buttonSound.isPlaying);
		// The car list starts on Blaze, so CarLeft reaches Dragonfly, which is locked.
		Assert.Equal("Dragonfly", Cmd.Text("CarName"));
		// The lock panel follows the video badge as it slides in.
		Cmd.Run("wait 120");
		// After the wait, the locked car offers WatchVideo but not BuyCar.
		Assert.True(Cmd.On("WatchVideo") && !Cmd.On("BuyCar"));
		// Continue on a locked car keeps car select open, and the video is still rewarded while
		// offline.
		Cmd.Run("tap CarContinue", "offline", "tap WatchVideo");
		Assert.True(Cmd.On("CarSelectPane"));
		// The video unlocks the first locked car, BarrierXT, not the one shown.
		Assert.True(Cmd.On("AdditionalCarLocks"));
		// The reward is stored in SecurePrefs as AdditionalCar6; the next locked car keeps "0".
		Assert.Equal("1", SecurePrefs.GetString("AdditionalCar6", "0"));
		Assert.Equal("0", SecurePrefs.GetString("AdditionalCar7", "0"));
		// Buying offline raises the general no-network popup instead.
		Cmd.Run("tap BuyCar");
		Assert.True(Cmd.On("PopupNoNetGeneral"));
		Cmd.Run("tap CarRight");
		Assert.Equal("Blaze", Cmd.Text("CarName"));
		// From Blaze, four steps left land on BarrierXT, which is now owned, so Continue moves on
		// to track select with it as the player's car.
		Cmd.Run("tap CarLeft", "tap CarLeft", "tap CarLeft", "tap CarLeft", "tap CarContinue");
		Assert.True(Cmd.On("TrackSelectPane"));
		Assert.Equal(CarModel.BarrierXT, Global.raceData.carInfos[0].model);
	}

	[Fact]
	public void OptionsAreKeptAcrossARestart()
	{
		Fresh.Run(typeof(MenuTests), nameof(SetOptions));
		Fresh.Run(typeof(MenuTests), nameof(OptionsKept));
	}

	static void SetOptions()
	{
		Fresh.Start();
		Cmd.Run("tap SignInCancel", "tap Options");
		// Options opens on the sound page, and the controls tab replaces it.
		Assert.True(Cmd.On("SoundPage") && !Cmd.On("ControlsPage"));
		// The sound slider is dragged past its end; the next run finds it clamped at -1.3.
		Cmd.Run("drag MusicSlider 0", "drag SoundSlider -2", "tap ControlsTab");
		Assert.True(Cmd.On("ControlsPage") && !Cmd.On("SoundPage"));
		// Choosing Tilt and closing saves the options into the data folder that is stored for
		// OptionsKept.
		Cmd.Run("tap Tilt", "tap OptionsClose");
		AppContext.SetData("options", Fresh.data);
	}

	static void OptionsKept()
	{
		// Restarts on the same folder; no SignInCancel is needed before Options here.
		Fresh.Start(dataFolder: (string)AppContext.GetData("options"));
		Cmd.Run("tap Options");
		Assert.Equal(0f, Cmd.X("MusicSlider"), 2);
		Assert.Equal(-1.3f, Cmd.X("SoundSlider"), 2);
		Cmd.Run("tap ControlsTab");
		// The selection underlay sits under the saved control choice.
		Assert.Equal(Cmd.X("Tilt"), Cmd.X("SelectedUnderlay"));
	}

	[Fact]
	public void CreditsHideTheBannerAndVideoBadgeUntilClosed() => Fresh.Run(typeof(MenuTests), nameof(Credits));

	static void Credits()
	{
		Fresh.Start();
		// The wait lets the video badge slide to its target anchor, and that x is kept as the
		// shown position.
		Cmd.Run("tap SignInCancel", "wait 60");
		float shown = Cmd.X("TargetAnchor");
		Assert.Equal(shown, Cmd.X("VideoBadge"), 2);
		// The log length is taken as a mark, so only lines written after it are searched.
		int mark = Fresh.log.ToString().Length;
		Cmd.Run("tap Credits");
		Assert.True(Cmd.On("CreditsText"));
		Assert.Contains("banner YOUR_PHONE_BANNER_AD_UNIT_ID destroyed", Fresh.log.ToString().Substring(mark));
		// Credits also moves the badge off its anchor.
		Assert.NotEqual(shown, Cmd.X("VideoBadge"), 2);
		mark = Fresh.log.ToString().Length;
		// Closing and waiting requests the banner again and brings the badge back.
		Cmd.Run("tap CreditsClose", "wait 40");
		Assert.False(Cmd.On("CreditsPage"));
		Assert.Contains("banner YOUR_PHONE_BANNER_AD_UNIT_ID at Center, Bottom requested", Fresh.log.ToString().Substring(mark));
		Assert.Equal(shown, Cmd.X("VideoBadge"), 2);
	}

	[Fact]
	public void BackClosesPopupsThenPanesThenAsksToQuit() => Fresh.Run(typeof(MenuTests), nameof(Back));

	/// <summary>
	/// Type names of the back-button handlers, in the stack's enumeration order, MenuController
	/// first.
	/// </summary>
	static string[] Stack() => EscapeButtonHandler.backStack.Select(b => b.GetType().Name).ToArray();

	static void Back()
	{
		Fresh.Start(tilt: true);
		// A tilt device starts with the sign-in popup over the menu.
		Assert.Equal(new[] { "MenuController", "PopupGPS" }, Stack());
		// Each back closes what the tap before it opened: the sign-in popup, the controls popup,
		// options and credits.
		Cmd.Run("back", "tap Play", "back", "tap Options", "back", "tap Credits", "back");
		Assert.Equal(new[] { "MenuController" }, Stack());
		Assert.True(Cmd.On("MainPane") && !Cmd.On("PopupControls") && !Cmd.On("OptionsPage") && !Cmd.On("CreditsPage"));
		PlayerData.trainingRaces = 0;
		Cmd.Run("tap Play", "tap SwipeControls", "tap CarContinue", "tap TrackLeft", "tap TrackUnlock");
		// Only track select and the store are pushed; the car select step leaves no entry.
		Assert.Equal(new[] { "MenuController", "TrackSelectPane", "StorePage" }, Stack());
		Cmd.Run("back");
		Assert.True(Cmd.On("TrackSelectPane") && !Cmd.On("StorePage"));
		// Two more backs walk from track select through car select to the main pane.
		Cmd.Run("back", "back");
		Assert.True(Cmd.On("MainPane"));
		// Back on the main pane opens the exit overlay and back again closes it; ExitNo closes it
		// too, and ExitYes quits.
		Cmd.Run("back");
		Assert.True(Cmd.On("ExitOverlay"));
		Cmd.Run("back");
		Assert.False(Cmd.On("ExitOverlay"));
		Cmd.Run("back", "tap ExitNo", "back", "tap ExitYes");
		Assert.True(Engine.quit);
		// In a level without the menu nothing holds the back button, and back quits.
		Engine.quit = false;
		Cmd.Run("load Monza");
		Assert.Empty(Stack());
		Cmd.Run("back");
		Assert.True(Engine.quit);
	}
}
