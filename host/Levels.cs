// The start: a console host playing Unity's part; the levels "Loader" and "Main" and the prefabs, built as their files hold them.
using MIVEFEN.Other.Info;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Level builders and prefabs. Every tappable object has its own cell of an 8 by 10 grid in the
/// menu camera's view (x from -1.54 to 1.54, y from 0.9 down to -0.9); rows 7 to 9 hold the sliders.
/// </summary>
public static class Levels
{
	/// <summary>
	/// Set in Register and handed to every PrivacyPolicy that BuildLoader creates as its paragraph
	/// prefab.
	/// </summary>
	static GameObject paragraph;

	/// <summary>
	/// Registers the two levels by name with their builders, then the prefabs under the resource
	/// paths the game loads. One prefab is a RecordingManager with ghost sets for three tracks,
	/// each driven both ways. The other is a CarResourceManager whose named fields take ten car
	/// packs.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterLevel("Loader", BuildLoader);
		Engine.RegisterLevel("Main", BuildMain);
		paragraph = Engine.Asset(() =>
		{
			GameObject g = new GameObject("Paragraph");
			g.AddComponent<RectTransform>().sizeDelta = new Vector2(600, 100);
			g.AddComponent<Text>();
			return g;
		});
		Engine.RegisterPrefab("Recordings/RecordingManager", Engine.Asset(() =>
		{
			RecordingManager r = new GameObject("RecordingManager").AddComponent<RecordingManager>();
			r.monzaNormalRecordings = Recordings(r.transform, "Monza");
			r.monzaRevRecordings = Recordings(r.transform, "MonzaRev");
			r.canyonNormalRecordings = Recordings(r.transform, "Canyon");
			r.canyonRevRecordings = Recordings(r.transform, "CanyonRev");
			r.countryNormalRecordings = Recordings(r.transform, "Country");
			r.countryRevRecordings = Recordings(r.transform, "CountryRev");
			return r.gameObject;
		}));
		// One pack for each CarModel value from 0 to 9. Each pack holds a drivable prefab built
		// from that model and two 4 by 4 skin textures.
		CarResourcePack[] p = new CarResourcePack[10];
		for (int i = 0; i < p.Length; i++)
		{
			// Copied into a variable local to the loop body so that each lambda keeps its own
			// model. A C# for loop shares a single i, which ends at 10, so a lambda run after the
			// loop would otherwise see 10.
			CarModel model = (CarModel)i;
			p[i] = new CarResourcePack { drivablePrefab = Engine.Asset(() => CarAsset(model)), skins = new[] { new Texture2D(4, 4), new Texture2D(4, 4) } };
		}
		// One skidmarks prefab, made once and referenced by the manager.
		GameObject skid = Engine.Asset(() => new GameObject("Skidmarks").AddComponent<Skidmarks>().gameObject);
		Engine.RegisterPrefab("Cars/Prefabs/CarResourceManager", Engine.Asset(() =>
		{
			CarResourceManager m = new GameObject("CarResourceManager").AddComponent<CarResourceManager>();
			// p[i] was built from (CarModel)i, so this list ties each field to the model at that
			// index. Reordering either the list or the enum swaps which car a field gets.
			m.blaze = p[0];
			m.bullet = p[1];
			m.r18 = p[2];
			m.sunstorm = p[3];
			m.tsunami = p[4];
			m.vice = p[5];
			m.barrierXt = p[6];
			m.zentri303 = p[7];
			m.sentinel505 = p[8];
			m.dragonfly = p[9];
			m.baseBodyMat = new Material();
			m.baseWheelMat = new Material();
			m.basicSkidmarks = skid;
			m.monzaCubemap = new Cubemap();
			m.canyonCubemap = new Cubemap();
			return m.gameObject;
		}));
	}

	// A few placeholder ghost recordings per car.
	static TrackRecordings Recordings(Transform parent, string track)
	{
		// Each track gets its own child object named after the track plus "Recordings", for
		// example MonzaRevRecordings. Only these six cars get ghosts.
		TrackRecordings r = Go(track + "Recordings", parent).AddComponent<TrackRecordings>();
		r.bullet = Ghosts(track, "Bullet");
		r.blaze = Ghosts(track, "Blaze");
		r.r18 = Ghosts(track, "R18");
		r.sunstorm = Ghosts(track, "Sunstorm");
		r.tsunami = Ghosts(track, "Tsunami");
		r.vice = Ghosts(track, "Vice");
		return r;
	}

	static TextAsset[] Ghosts(string track, string car)
	{
		TextAsset[] a = new TextAsset[4];
		for (int i = 0; i < a.Length; i++)
		{
			// Names and texts run track, car, index. For Monza and Bullet, a[2] is named
			// MonzaBullet2 and holds "ghost Monza Bullet 2".
			a[i] = new TextAsset { name = track + car + i, text = "ghost " + track + " " + car + " " + i };
		}
		return a;
	}

	static GameObject CarAsset(CarModel model)
	{
		GameObject g = new GameObject(model.ToString());
		g.AddComponent<Car>().type = model;
		g.AddComponent<CarDynamics>();
		g.AddComponent<CarController>();
		// Body and Wheel are child objects, each with a renderer and its own blank material.
		Art(Go("Body", g.transform));
		Art(Go("Wheel", g.transform));
		return g;
	}

	static void BuildLoader()
	{
		Go("Loader", null).AddComponent<Loader>();
		Go("AdLoader", null).AddComponent<AdLoader>();
		Go("AdManager", null).AddComponent<AdManager>();

		// Video badge: off screen right of its cell, slides in by xMoveOffset.
		Vector3 c = Cell(55);
		// Cell 55 is row 6, column 7, at (1.54, -0.3). The badge starts one cell width further
		// right, at x 1.98, and at z -4. An xMoveOffset of -0.44 is exactly that distance back
		// onto the cell.
		GameObject badge = Tap(Go("VideoAnchor", null).transform, "VideoBadge", new Vector3(c.x + 0.44f, c.y, -4));
		AdColonyInstantVideo video = badge.AddComponent<AdColonyInstantVideo>();
		video.xMoveOffset = -0.44f;
		video.rewardText = Label(badge.transform, "RewardText", "Free car!");
		// The badge is a sound button that calls PlayVideo by name on the video component.
		On<ButtonWithSound>(badge, video, "PlayVideo");
		GameObject shine = Go("Shine", badge.transform);
		Art(shine);
		shine.AddComponent<ShineAdColony>().shineTime = 1f;

		// Privacy notice, kept over level loads until closed.
		Transform t = Go("PrivacyPolicy", null, 0, 0, -4).transform;
		PrivacyPolicy pp = t.gameObject.AddComponent<PrivacyPolicy>();
		pp.persistent = true;
		// Only the initial text starts active; the error text waits hidden.
		pp.initialTextObject = UIText(t, "PrivacyText", "We use device identifiers to personalise content and ads and to analyse our traffic. See details.", true);
		pp.errorTextObject = UIText(t, "PrivacyError", "No internet connection.", false);
		// Cells 45 and 46 are row 5, columns 5 and 6, at (0.66, -0.1) and (1.10, -0.1). Only the
		// start button is kept on the policy; the close button is reached only through its
		// collider.
		pp.startButton = On<Button>(Tap(t, "PrivacyStart", Cell(45)), pp, "Show");
		On<Button>(Tap(t, "PrivacyClose", Cell(46)), pp, "Close");
		// The progress bar and scrollbar start inactive.
		pp.progressBar = Go("PrivacyProgress", t, 0, 0, 0, false).AddComponent<Scrollbar>();
		pp.scroll = Go("PrivacyScrollbar", t, 0, 0, 0, false).AddComponent<Scrollbar>();
		pp.stoppableScroll = Go("PrivacyScroll", t).AddComponent<StoppableScroll>();
		// The content rect is a child of the scroll object, and the scroll's content points back
		// at it, so both fields name the same RectTransform.
		pp.contentRect = Go("PrivacyContent", pp.stoppableScroll.transform, 0, 0, 0, false).AddComponent<RectTransform>();
		pp.stoppableScroll.content = pp.contentRect;
		// As its layout sizes it: four paragraphs of 100 and the three gaps of 20 that PrivacyPolicy.Update assumes.
		pp.contentRect.sizeDelta = new Vector2(600, 460);
		pp.paragraphPrefab = paragraph;
		// The window of shown paragraphs starts as the four that ParseData leaves active.
		pp.currentMax = 3;
	}

	/// <summary>
	/// Builds the menu level. The controller comes first, then the camera with touch input, audio,
	/// and every pane, page and popup. Each button is wired to a method name on its target. Among
	/// panes, pages and popups, only the main pane starts active. Every tappable object takes its
	/// own cell; in both levels together, cells 0 to 46 and 55 each have exactly one user.
	/// </summary>
	static void BuildMain()
	{
		// First, so popups and panes find MenuController.instance.
		MenuController mc = Go("MenuController", null).AddComponent<MenuController>();

		// At z -10 with orthographic size 1, the camera sees y from -1 to 1. On a 16:9 screen that
		// is about ±1.78 in x, which covers the grid's ±1.54 plus half a collider. It does not
		// reach the Loader badge's starting x of 1.98.
		GameObject camGo = Go("MenuCamera", null, 0, 0, -10);
		Camera cam = camGo.AddComponent<Camera>();
		cam.orthographic = true;
		cam.orthographicSize = 1;
		STouchSCamController touch = camGo.AddComponent<STouchSCamController>();
		touch.cam = cam;
		// A mask of -1 has every bit set, so touches are tested against all layers.
		touch.layerMask = -1;
		// As InputTests checks, once this component is on the camera, ButtonNew stops answering
		// taps.
		camGo.AddComponent<EventMaskDisabler>();

		AudioControl audio = Go("AudioControl", null).AddComponent<AudioControl>();
		audio.buttonSound = Go("ButtonSound", audio.transform).AddComponent<AudioSource>();
		audio.magicSound = Go("MagicSound", audio.transform).AddComponent<AudioSource>();
		audio.music = Go("Music", audio.transform).AddComponent<AudioSource>();
		audio.music.volume = 0.6f;

		// Main pane (row 0).
		mc.mainPane = Go("MainPane", null).AddComponent<Pane>();
		Transform t = mc.mainPane.transform;
		// Cells 0 to 5 fill row 0 at y 0.9, from Credits at x -1.54 to Unlock at 0.66.
		Btn(t, "Credits", mc, "CreditsAction", 0).AddComponent<UIFloatingElement>();
		// The glow is a child of the Play button, so it sits at the button's position.
		GameObject glow = Go("PlayGlow", Btn(t, "Play", mc, "PlayAction", 1).transform);
		Art(glow);
		glow.AddComponent<Glow>().glowTime = 2f;
		Btn(t, "Options", mc, "OptionsAction", 2);
		Btn(t, "Ranking", mc, "RankingAction", 3);
		Btn(t, "Achievements", mc, "AchievsAction", 4);
		mc.unlockButton = Btn(t, "Unlock", mc, "UnlockAction", 5);
		// A label with empty text at the pane's origin. InputTests shows the display filling it
		// with "2 training\nrace left!" for a count of 2 and deactivating it for 0.
		Label(t, "TrainingCount", "").gameObject.AddComponent<TrainingRaceCountDisplay>();

		// Car select (row 1).
		CarSelectPane cs = Go("CarSelectPane", null, 0, 0, 0, false).AddComponent<CarSelectPane>();
		mc.carSelectPane = cs;
		t = cs.transform;
		cs.carNameDisplay = Label(t, "CarName", "");
		// Cells 8 and 9 are row 1, at x -1.54 and -1.10. Both arrows set the CarSwap sound instead
		// of ButtonWithSound's default type.
		Btn(t, "CarLeft", cs, "CarLeftAction", 8).GetComponent<ButtonWithSound>().type = SoundType.CarSwap;
		Btn(t, "CarRight", cs, "CarRightAction", 9).GetComponent<ButtonWithSound>().type = SoundType.CarSwap;
		Btn(t, "CarContinue", cs, "ContinueAction", 10);
		Btn(t, "CarBack", cs, "BackAction", 11);
		// Starts inactive; the car pane keeps only its GameObject.
		AdditionalCars ac = Go("AdditionalCarLocks", t, 0, 0, 0, false).AddComponent<AdditionalCars>();
		cs.additionalCarLocks = ac.gameObject;
		// Watch (cell 12) and buy (cell 13) both call the same GetCar method.
		ac.watch = Btn(ac.transform, "WatchVideo", ac, "GetCar", 12);
		ac.buy = Btn(ac.transform, "BuyCar", ac, "GetCar", 13);

		// Track select (rows 2 and 3).
		TrackSelectPane ts = Go("TrackSelectPane", null, 0, 0, 0, false).AddComponent<TrackSelectPane>();
		mc.trackSelectPane = ts;
		t = ts.transform;
		ts.trackNameDisplay = Label(t, "TrackName", "");
		ts.buttonSelectedMat = new Material();
		ts.buttonUnselectedMat = new Material();
		ts.trackOverview = Art(Go("TrackOverview", t));
		// These arrays are indexed by trackNum. Index 3 is Country driven in reverse, so it shares
		// TrackInfo.Track.Country and is told apart only by isReverse and its display name.
		string[] names = { "Monza", "Canyon", "Country", "CountryRev", "Desert" };
		TrackInfo.Track[] tracks = { TrackInfo.Track.Monza, TrackInfo.Track.Canyon, TrackInfo.Track.Country, TrackInfo.Track.Country, TrackInfo.Track.Desert };
		ts.tracks = new TrackSelectInfo[5];
		ts.buttonRenderers = new Renderer[5];
		for (int i = 0; i < 5; i++)
		{
			// Cells 16 to 20 put the five track buttons on row 2 at y 0.5, with x running from
			// -1.54 to 0.22.
			GameObject b = Tap(t, names[i], Cell(16 + i));
			TrackSelectButton sb = b.AddComponent<TrackSelectButton>();
			sb.control = ts;
			sb.trackNum = i;
			TrackSelectInfo info = ts.tracks[i] = b.AddComponent<TrackSelectInfo>();
			info.displayName = i == 3 ? "Country Reversed" : names[i];
			info.track = tracks[i];
			info.isReverse = i == 3;
			info.overviewMat = new Material();
			// This is the renderer that Tap's call to Art added, stored at the same index as the
			// button's entry in tracks.
			ts.buttonRenderers[i] = b.GetComponent<MeshRenderer>();
		}
		// Cells 21 to 23 are the end of row 2, at x 0.66 to 1.54.
		Btn(t, "TrackLeft", ts, "TrackLeftAction", 21);
		Btn(t, "TrackRight", ts, "TrackRightAction", 22);
		Btn(t, "TrackBack", ts, "BackAction", 23);
		// Race and TrackUnlock take cells 24 and 25, the start of row 3 at y 0.3.
		ts.raceButton = Btn(t, "Race", ts, "RaceAction", 24);
		// This second unlock button also calls the menu controller's UnlockAction, not a method on
		// the track pane.
		ts.unlockButton = Btn(t, "TrackUnlock", mc, "UnlockAction", 25);

		// Options (row 3; volume sliders on rows 7 and 8).
		mc.optionsPage = Go("OptionsPage", null, 0, 0, -1, false);
		t = mc.optionsPage.transform;
		OptionsPageSwitcher sw = mc.optionsPage.AddComponent<OptionsPageSwitcher>();
		sw.checkboxOnMat = new Material();
		sw.checkboxOffMat = new Material();
		// The tabs sit at cells 26 and 27 (row 3, x -0.66 and -0.22). Each tab holds its label and
		// checkbox art as children.
		Transform tab = Btn(t, "SoundTab", sw, "SwitchToSoundPage", 26).transform;
		sw.soundPageLabel = Label(tab, "SoundLabel", "Sound");
		// The Sound tab's label starts highlighted because the sound page is the one built active;
		// the controls page starts inactive.
		sw.soundPageLabel.color = new Color(1f, 0.8f, 0f);
		sw.soundPageCheckbox = Art(Go("SoundCheckbox", tab));
		tab = Btn(t, "ControlsTab", sw, "SwitchToControlsPage", 27).transform;
		sw.controlsPageLabel = Label(tab, "ControlsLabel", "Controls");
		sw.controlsPageCheckbox = Art(Go("ControlsCheckbox", tab));
		sw.soundPage = Go("SoundPage", t);
		// For row 7, Slider gives y 0.9 - 1.4 = -0.5, and for row 8 it gives -0.7. Only the music
		// slider sets isMusic.
		Slider(sw.soundPage.transform, "MusicSlider", 7).AddComponent<VolumeSlider>().isMusic = true;
		Slider(sw.soundPage.transform, "SoundSlider", 8).AddComponent<VolumeSlider>();
		// includeInactive is needed because OptionsPage was created inactive. In Unity, a search
		// without it would skip the sliders, since they are inactive in the hierarchy. Each
		// slider's track runs from -1.3 to 1.3, matching the handle's starting x.
		foreach (VolumeSlider v in sw.soundPage.GetComponentsInChildren<VolumeSlider>(true))
		{
			v.startX = -1.3f;
			v.endX = 1.3f;
			v.mainCam = cam;
		}
		sw.controlsPage = Go("ControlsPage", t, 0, 0, 0, false);
		OptionsControlsSwitcher ocs = sw.controlsPage.AddComponent<OptionsControlsSwitcher>();
		// These are the x values of cells 28 and 29 (row 3, x 0.22 and 0.66). The underlay starts
		// under Swipe at y 0.3 and z 0.05, farther from the camera than the buttons.
		ocs.swipeX = Cell(28).x;
		ocs.tiltX = Cell(29).x;
		ocs.selectedUnderlay = Art(Go("SelectedUnderlay", sw.controlsPage.transform, ocs.swipeX, Cell(28).y, 0.05f)).transform;
		Btn(sw.controlsPage.transform, "Swipe", ocs, "SwipeChosenAction", 28);
		Btn(sw.controlsPage.transform, "Tilt", ocs, "TiltChosenAction", 29);
		// OptionsClose calls the same OptionsAction as the main pane's Options button.
		Btn(t, "OptionsClose", mc, "OptionsAction", 30);

		// Credits.
		mc.creditsPage = Go("CreditsPage", null, 0, 0, -1, false);
		Label(mc.creditsPage.transform, "CreditsText", "Design, code and art by the studio\nMusic licensed");
		// CreditsClose calls the same CreditsAction as the main pane's Credits button.
		Btn(mc.creditsPage.transform, "CreditsClose", mc, "CreditsAction", 31);

		// Store (row 4; unlock slider on row 9).
		mc.storePage = Go("StorePage", null, 0, 0, -1, false);
		t = mc.storePage.transform;
		StorePage sp = mc.storePage.AddComponent<StorePage>();
		// The store slider sits on row 9 at y -0.9 and uses the same -1.3 to 1.3 track as the
		// volume sliders. It reports to the StorePage.
		StoreUnlocker su = Slider(t, "StoreSlider", 9).AddComponent<StoreUnlocker>();
		su.mainCam = cam;
		su.startX = -1.3f;
		su.endX = 1.3f;
		su.control = sp;
		// Cell 32 is row 4, column 0, at (-1.54, 0.1). This is a RestoreButton rather than a
		// ButtonWithSound.
		On<RestoreButton>(Tap(t, "Restore", Cell(32)), sp, "RestoreAction");
		Btn(t, "StoreBack", sp, "BackAction", 33);

		// Exit prompt and popups (rows 4 and 5), all starting hidden.
		mc.exitOverlay = Go("ExitOverlay", null, 0, 0, -3, false);
		// Depth runs by layer: pages at z -1, popups at -2, this overlay at -3, and the Loader's
		// badge and privacy notice at -4. Lower z is nearer the camera at z -10. Cells 34 to 44
		// finish row 4 and fill row 5 up to column 4.
		Btn(mc.exitOverlay.transform, "ExitYes", mc, "ConfirmExitAction", 34);
		Btn(mc.exitOverlay.transform, "ExitNo", mc, "CancelExitAction", 35);
		// Hidden makes each popup an inactive root object at z -2.
		mc.controlsPopup = Hidden<PopupControls>("PopupControls");
		Btn(mc.controlsPopup.transform, "SwipeControls", mc.controlsPopup, "SwipeAction", 36);
		Btn(mc.controlsPopup.transform, "TiltControls", mc.controlsPopup, "TiltAction", 37);
		Btn(mc.controlsPopup.transform, "ControlsCancel", mc.controlsPopup, "CancelAction", 38);
		// For this popup and the two no-net popups, the controller keeps only the GameObject. The
		// controls and GPS popups are kept as components.
		Popup gc = Hidden<Popup>("GcDeniedPopup");
		mc.gcDeniedPopup = gc.gameObject;
		Btn(gc.transform, "GcDeniedCancel", gc, "CancelAction", 39);
		PopupNoNet nn = Hidden<PopupNoNet>("PopupNoNet");
		mc.noNetPopup = nn.gameObject;
		Btn(nn.transform, "NoNetContinue", nn, "ContinueAction", 40);
		Btn(nn.transform, "NoNetCancel", nn, "CancelAction", 41);
		PopupNoNetGeneral ng = Hidden<PopupNoNetGeneral>("PopupNoNetGeneral");
		mc.noNetPopupGeneral = ng.gameObject;
		Btn(ng.transform, "NoNetClose", ng, "Close", 42);
		mc.gpsPopup = Hidden<PopupGPS>("PopupGPS");
		Btn(mc.gpsPopup.transform, "SignIn", mc.gpsPopup, "ContinueAction", 43);
		Btn(mc.gpsPopup.transform, "SignInCancel", mc.gpsPopup, "CancelAction", 44);
	}

	/// <summary>Centre of grid cell c (8 a row).</summary>
	static Vector3 Cell(int c)
	{
		// Column c % 8 steps x by 0.44 from -1.54, and row c / 8 steps y down by 0.2 from 0.9. For
		// example, cell 45 is column 5, row 5, at (0.66, -0.1). Cells 0 to 79 stay inside the
		// grid; a larger c lands below row 9.
		return new Vector3(-1.54f + 0.44f * (c % 8), 0.9f - 0.2f * (c / 8), 0);
	}

	static GameObject Go(string name, Transform parent, float x = 0, float y = 0, float z = 0, bool active = true)
	{
		GameObject g = new GameObject(name);
		// The parent is set before localPosition, so the position is relative to that parent. A
		// null parent makes the object a root.
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, z);
		g.SetActive(active);
		return g;
	}

	static MeshRenderer Art(GameObject g)
	{
		MeshRenderer r = g.AddComponent<MeshRenderer>();
		// Each renderer gets its own new material instead of sharing one.
		r.material = new Material();
		return r;
	}

	/// <summary>A tappable placeholder: renderer and a collider a bit smaller than its cell.</summary>
	static GameObject Tap(Transform parent, string name, Vector3 p)
	{
		GameObject g = Go(name, parent, p.x, p.y, p.z);
		Art(g);
		// A 0.4 by 0.18 collider inside a 0.44 by 0.2 cell leaves gaps of 0.04 and 0.02, so
		// colliders in neighbouring cells do not touch.
		g.AddComponent<BoxCollider>().size = new Vector3(0.4f, 0.18f, 0.1f);
		return g;
	}

	/// <summary>
	/// The button calls its method by name, so the compiler does not check that the name matches a
	/// method on control.
	/// </summary>
	static T On<T>(GameObject g, MonoBehaviour control, string method) where T : Button
	{
		T b = g.AddComponent<T>();
		b.control = control;
		b.methodToCall = method;
		return b;
	}

	static GameObject Btn(Transform parent, string name, MonoBehaviour control, string method, int cell)
	{
		GameObject g = Tap(parent, name, Cell(cell));
		On<ButtonWithSound>(g, control, method);
		return g;
	}

	/// <summary>A slider handle at the left end of its own row.</summary>
	static GameObject Slider(Transform parent, string name, int row)
	{
		// A row's y comes from its first cell, row × 8; row 9 is cell 72, at y -0.9. The x is
		// fixed at -1.3, the left end of the sliders' track.
		return Tap(parent, name, new Vector3(-1.3f, Cell(row * 8).y, 0));
	}

	static TextMesh Label(Transform parent, string name, string text)
	{
		TextMesh m = Go(name, parent).AddComponent<TextMesh>();
		m.text = text;
		return m;
	}

	static Text UIText(Transform parent, string name, string text, bool active)
	{
		Text m = Go(name, parent, 0, 0, 0, active).AddComponent<Text>();
		m.text = text;
		return m;
	}

	static T Hidden<T>(string name) where T : Component
	{
		// Popups start inactive, as roots at z -2, nearer the camera than the pages at -1.
		return Go(name, null, 0, 0, -2, false).AddComponent<T>();
	}
}
