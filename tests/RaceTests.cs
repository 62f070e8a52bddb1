/*
 * Checks race-side components without the menu: opponent name drawing and decoration, the race
 * timer and its format, ghost recording choice, car spawning with skins, cubemaps and shadows, and
 * object pools. Each scenario builds its own objects or race data, and Frames advances the engine
 * a set number of frames.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class RaceTests
{
	[Fact]
	public void OpponentNamesAvoidTheLastFive() => Fresh.Run(typeof(RaceTests), nameof(Names));

	[Fact]
	public void TimerCountsOnceRunAndFormats() => Fresh.Run(typeof(RaceTests), nameof(Timing));

	[Fact]
	public void GhostsFollowTheTrackAvoidingTheLastThree() => Fresh.Run(typeof(RaceTests), nameof(Ghosts));

	[Fact]
	public void SpawnedCarsAreDressedAndDriven() => Fresh.Run(typeof(RaceTests), nameof(Cars));

	[Fact]
	public void PoolsHandOutAndTakeBack() => Fresh.Run(typeof(RaceTests), nameof(Pools));

	static void Names()
	{
		// Points resources at a temp folder that holds only three names, keeping the real folder
		// in res.
		string res = Engine.resourcesFolder, dir = Engine.resourcesFolder = Directory.CreateTempSubdirectory("res").FullName;
		File.WriteAllText(Directory.CreateDirectory(dir + "/Common/Text").FullName + "/names.txt", "red\ngreen\nblue");
		NameManager.Init();
		// Each of the 30 names must contain one of the three words; with so few names, the first
		// three must still all differ.
		string[] few = Array.ConvertAll(NameManager.GetRandomNames(30), n => Regex.Match(n.ToLower(), "red|green|blue").Value);
		Assert.DoesNotContain("", few);
		Assert.Equal(3, new HashSet<string>(few[..3]).Count);
		// Restores the real folder in the same expression and reads its name list for matching.
		string[] list = File.ReadAllText((Engine.resourcesFolder = res) + "/Common/Text/names.txt").ToLower().Split('\n');
		NameManager.Init();
		List<string> drawn = new List<string>();
		for (int i = 0; i < 300; i++)
		{
			// Array.Find takes the first list entry contained in the drawn name, and that entry is
			// the name's base.
			string name = NameManager.GetRandomName().ToLower(), b = Array.Find(list, n => name.Contains(n));
			Assert.NotNull(b);
			// The window is the last five draws: at i = 7 it covers draws 2 to 6, and at i = 2
			// only draws 0 and 1.
			Assert.DoesNotContain(b, drawn.GetRange(Math.Max(0, i - 5), Math.Min(i, 5)));
			drawn.Add(b);
			// A decorated name is an optional run of x and o letters, the base in any case, up to
			// four digits, then the same run again, e.g. "xOspeedy12xO".
			Assert.Matches("^([xXoO]*)(?i:speedy)\\d{0,4}\\1$", NameManager.DecorateName("speedy"));
		}
	}

	static void Timing()
	{
		GameObject ui = new GameObject("UI");
		ui.AddComponent<UIControl>().timeDisplay = ui.AddComponent<TextMesh>();
		Timer timer = new GameObject("Timer").AddComponent<Timer>();
		// Before Run, the display shows a zero time.
		Frames(5);
		Assert.Equal("00:00:00", ui.GetComponent<TextMesh>().text);
		timer.Run();
		Frames(45);
		// 45 frames after Run, the time is 1.3 s and the display shows its formatted value.
		Assert.Equal(1.3, Timer.time, 3);
		Assert.Equal(Timer.FormatTime(Timer.time), UIControl.instance.timeDisplay.text);
		// Three fields are minutes, seconds and hundredths, so 83.456 s gives 01:23:45 with the
		// thousandths dropped; 3725.5 s is 1 h 2 min 5.5 s, so an hours field leads.
		Assert.Equal("01:23:45", Timer.FormatTime(83.456f));
		Assert.Equal("01:02:05:50", Timer.FormatTime(3725.5f));
	}

	static void Ghosts()
	{
		Levels.Register();
		RecordingManager.Init();
		RecordingManager r = RecordingManager.instance;
		// The manager hangs under the persistent anchor.
		Assert.Same(PersistentAnchor.Get(), r.transform.parent);
		for (int t = 0; t < 8; t++)
		{
			// t covers each of four tracks forward and then reversed; the pick's trailing digit is
			// stripped, so t = 5 expects "ghost " + track 1 + "Rev Vice ". The fourth track has no
			// Vice ghosts, and Dragonfly has none anywhere.
			Global.raceData = new RaceData(new CarInfo(0, 0), 0) { trackInfo = new TrackInfo((TrackInfo.Track)(t % 4), t > 3, false) };
			string ghost = Regex.Replace(r.GetRandomForCurrentTrack(CarModel.Vice), "\\d$", "");
			Assert.Equal(t % 4 == 3 ? "" : "ghost " + (TrackInfo.Track)(t % 4) + (t > 3 ? "Rev" : "") + " Vice ", ghost);
			Assert.Equal("", r.GetRandomForCurrentTrack(CarModel.Dragonfly));
		}
		foreach (int n in new[] { 4, 3 })
		{
			TrackRecordings tr = new GameObject("R").AddComponent<TrackRecordings>();
			TextAsset[] a = Array.ConvertAll("abcd"[..n].ToCharArray(), c => new TextAsset { name = c + "" });
			string got = "";
			bool repeated = false;
			for (int i = 0; i < 100; i++)
			{
				string g = tr.GetRandomNotUsed(a).name;
				// got holds one letter per draw, and its last three letters are the draws that
				// must not repeat.
				repeated |= got[Math.Max(0, i - 3)..].Contains(g);
				// With four recordings no draw repeats any of the last three; with three that
				// cannot hold, but the first three draws still differ.
				Assert.False(repeated && (n > 3 || i < 3));
				got += g;
			}
			// Three recordings must repeat at some point.
			Assert.Equal(n == 3, repeated);
		}
	}

	static void Cars()
	{
		Levels.Register();
		CarInfo blaze = new CarInfo(CarModel.Blaze, 1);
		Global.raceData = new RaceData(blaze, 0) { trackInfo = new TrackInfo(TrackInfo.Track.Canyon, false, false) };
		CarResourceManager m = CarResourceManager.Create(null);
		// Skin index 1 on Canyon, with a player in slot 0 and an AI in slot 1.
		Car player = m.SpawnCar(0, blaze, true), ai = m.SpawnCar(1, blaze, false);
		CarController c = ai.GetComponent<CarController>();
		Assert.False(player.GetComponent<CarController>().aiCar || player.GetComponent<AICar>());
		// Only the AI car gets the AI scripts, and its controller points at that same AICar.
		Assert.True(c.aiCar && c.aiCarScr && ai.GetComponent<AISpeedLimitsSelector>());
		Assert.Same(ai.GetComponent<AICar>(), c.aiCarScr);
		// Both meshes carry skin 1, mesh 0 gets the Canyon cubemap, and each car has its own
		// material.
		Assert.Same(m.blaze.skins[1], Mat(player, 0).mainTexture);
		Assert.Same(m.blaze.skins[1], Mat(player, 1).mainTexture);
		Assert.Same(m.canyonCubemap, Mat(player, 0).GetTexture("_Cube"));
		Assert.NotSame(Mat(player, 0), Mat(ai, 0));
		Assert.NotNull(player.GetComponent<CarDynamics>().skidmarks);
		// Canyon cars get no shadow projector.
		Assert.Equal(0, Shadow(player));

		Global.raceData.trackInfo.track = TrackInfo.Track.Monza;
		// On Monza with this platform, the R18 gets no cubemap, player cars get shadows scaled by
		// model, and AI cars get none.
		Application.platform = RuntimePlatform.OSXEditor;
		CarInfo r18Info = new CarInfo(CarModel.R18, 0);
		Car r18 = m.SpawnCar(0, r18Info, true), zentri = m.SpawnCar(0, new CarInfo(CarModel.Zentri303, 0), true);
		Assert.Null(Mat(r18, 0).GetTexture("_Cube"));
		Assert.Equal(1.35f, Shadow(r18));
		Assert.Equal(1.1f, Shadow(zentri));
		Assert.Equal(0, Shadow(m.SpawnCar(1, r18Info, false)));
		Assert.Same(m.zentri303.skins[0], Mat(zentri, 0).mainTexture);
		// Zentri303 puts its skin on mesh 0 only.
		Assert.Null(Mat(zentri, 1).mainTexture);
	}

	static Material Mat(Car car, int i) => car.GetComponentsInChildren<MeshRenderer>()[i].material;

	/// <summary>
	/// The x scale of the first shadow projector, or 0 when the car has none.
	/// </summary>
	static float Shadow(Car car) => car.GetComponentsInChildren<CarShadowProjector>() is var s && s.Length > 0 ? s[0].transform.localScale.x : 0;

	static PoolItem Item(string name) => new GameObject(name).AddComponent<PoolItem>();

	static void Pools()
	{
		Pool pool = new GameObject("Pool").AddComponent<Pool>();
		pool.poolItems = new List<PoolItem> { Item("I0"), Item("I1"), Item("I2") };
		pool.Init();
		PoolItem first = pool.PeekItem<PoolItem>();
		// Peek does not take: GetItem then hands out the same item.
		Assert.Same(first, pool.GetItem<PoolItem>());
		// With one item out, GetItem(2) gives null while GetRandomItem still finds one.
		Assert.Null(pool.GetItem<PoolItem>(2));
		Assert.NotNull(pool.GetRandomItem<PoolItem>());
		// Remove hands the item back, after which PeekItem(1) returns it.
		first.Remove();
		Assert.Same(first, pool.PeekItem<PoolItem>(1));

		InstancePool ip = new GameObject("IP").AddComponent<InstancePool>();
		ip.poolItems = new List<PoolItem>();
		ip.prefabs = new[] { Engine.Asset(() => Item("A").gameObject), Engine.Asset(() => Item("B").gameObject) };
		ip.Init(3);
		// Init(3) instantiates the prefabs in turn, wrapping around: A, B, A.
		Assert.Equal("A(Clone) B(Clone) A(Clone)", string.Join(" ", ip.poolItems.ConvertAll(i => i.name)));
		Assert.Equal("B(Clone)", ip.GetItem<PoolItem>(1).name);
		PoolItem a = ip.GetItem<PoolItem>(5);
		ip.GetItem<PoolItem>(0);
		// After these takes, GetItem(0) gives a B clone, and a removed item is peeked first again.
		Assert.Equal("B(Clone)", ip.GetItem<PoolItem>(0).name);
		a.Remove();
		Assert.Same(a, ip.PeekItem<PoolItem>());
	}

	/// <summary>
	/// Advances the engine n frames; RulesTests uses it too.
	/// </summary>
	internal static void Frames(int n)
	{
		for (int i = 0; i < n; i++)
		{
			Engine.Frame();
		}
	}
}
