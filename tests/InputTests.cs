/*
 * Tests touch input, buttons, scrolling, screen fitting and small visual effects. Each xunit case
 * hands a private static scenario to Fresh.Run by name. The scenarios record callbacks by
 * appending letters to the shared static log and assert the exact string, so they expect log to
 * start empty. Touches go in through Put, which turns world units into screen pixels and advances
 * frames through RaceTests.Frames. ScreenFitting passes its screen size to Fit through AppContext
 * data, since Fit takes no arguments.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static UnityEngine.TouchPhase;

public class InputTests
{
	[Fact]
	public void SingleTouchFirstFingerOnly() => Fresh.Run(typeof(InputTests), nameof(Single));

	[Fact]
	public void MultiTouchPerFinger() => Fresh.Run(typeof(InputTests), nameof(Multi));

	[Fact]
	public void ButtonsInvokeByName() => Fresh.Run(typeof(InputTests), nameof(Buttons));

	[Fact]
	public void RollerScrollsBetweenEnds() => Fresh.Run(typeof(InputTests), nameof(Rolling));

	[Theory]
	[InlineData("1024 768 Ratio43")]
	[InlineData("960 640 Ratio32")]
	[InlineData("1280 800 Ratio1610")]
	[InlineData("1280 720 Ratio169")]
	[InlineData("720 1280 Ratio169")]
	public void ScreenFitting(string screen)
	{
		AppContext.SetData("screen", screen);
		Fresh.Run(typeof(InputTests), nameof(Fit));
	}

	[Fact]
	public void EffectsGlowShineStretchFaceAndCount() => Fresh.Run(typeof(InputTests), nameof(Effects));

	static string log = "";

	class Probe : Touchable
	{
		public override void OnTouchDown() => log += "d";
		public override void OnTouchDrag() => log += "m";
		public override void OnTouchUp() => log += "u";
	}

	class MProbe : MultiTouchable
	{
		public override void OnTouchDown(Vector2 p) => log += "d" + p.x;
		public override void OnTouchDrag(Vector2 p) => log += "m" + p.x;
		public override void OnTouchUp() => log += "u";
	}

	/// <summary>
	/// Both controllers are added while the camera object is inactive. It is switched on only after
	/// their masks are set to -1, meaning all layers. The single-touch controller is returned so
	/// that Single can call Toggle on it.
	/// </summary>
	static STouchSCamController Cam()
	{
		GameObject c = new GameObject("Cam");
		c.AddComponent<Camera>();
		c.SetActive(false);
		STouchSCamController s = c.AddComponent<STouchSCamController>();
		s.layerMask = -1;
		c.AddComponent<MTouchSCamController>().layerMask = -1;
		c.SetActive(true);
		return s;
	}

	/// <summary>
	/// A default box collider at (x, 0, 0) gives touches something to hit. At 72 pixels a unit,
	/// objects at x 0 and 2 sit at pixels 640 and 784.
	/// </summary>
	static T Thing<T>(float x) where T : Component
	{
		GameObject g = new GameObject("T" + x);
		g.transform.position = new Vector3(x, 0, 0);
		g.AddComponent<BoxCollider>();
		return g.AddComponent<T>();
	}

	// World (x, y) at 72 pixels a unit.
	static void Put(TouchPhase p, float x, int f = 0, float y = 0, int frames = 1)
	{
		// The screen centre (640, 360) is the world origin, so x 2.5 gives 640 + 180 = 820.
		// Passing frames 0 queues the touch without running a frame, so several touches can land
		// in the same frame.
		Engine.Touch(p, new Vector2(640 + x * 72, 360 + y * 72), f);
		RaceTests.Frames(frames);
	}

	static void Single()
	{
		STouchSCamController s = Cam();
		Thing<Probe>(0);
		// Finger 0 begins on empty space at x 2, and finger 1 begins on the probe in that same
		// frame. The expected log has no letter for either, so only finger 0 counts. After that,
		// the log expects d on the next press, m for the drag off to x 1 and u on release.
		Put(Began, 2, 0, 0, 0);
		Put(Began, 0, 1);
		Put(Began, 0);
		Put(Moved, 1);
		Put(Ended, 1);
		Put(Began, 0);
		// Switching the controller off while finger 0 holds the probe gives the final u.
		s.Toggle(false);
		Assert.Equal("dmudu", log);
	}

	static void Multi()
	{
		Cam();
		MProbe a = Thing<MProbe>(0);
		Thing<MProbe>(2);
		// Both fingers begin in one frame, giving d640 and then d784, since MProbe logs the pixel
		// x it receives.
		Put(Began, 0, 0, 0, 0);
		Put(Began, 2, 1);
		Put(Moved, 0.5f, 0, 0, 0);
		Put(Moved, 2.5f, 1);
		// Once the first probe is destroyed, finger 0's move and release add nothing. Finger 1's
		// release still gives the final u.
		GameObject.DestroyImmediate(a.gameObject);
		Put(Moved, 1, 0, 0, 0);
		Put(Ended, 2.5f, 1);
		Put(Ended, 1);
		Assert.Equal("d640d784m676m820u", log);
	}

	static void Buttons()
	{
		Cam();
		Probe t = new GameObject("P").AddComponent<Probe>();
		Button b = Thing<Button>(0);
		MultiTouchButton mb = Thing<MultiTouchButton>(2);
		b.control = mb.control = t;
		b.methodToCall = "OnTouchDown";
		mb.methodToCall = "OnTouchDrag";
		BoolButton off = Thing<BoolButton>(4), keep = Thing<BoolButton>(6);
		keep.keepPressed = true;
		// frames is i / 3 in integer division: 0 for i from 0 to 2 and 1 for i = 3. So all four
		// fingers begin in one frame, Button logs d, MultiTouchButton logs m, and both BoolButtons
		// are pressed.
		for (int i = 0; i < 4; i++)
		{
			Put(Began, 2 * i, i, 0, i / 3);
		}
		Assert.Equal("dm", log);
		Assert.True(off.isPressed && keep.isPressed);
		// Fingers 2 and 3 were on the BoolButtons. Releasing them unpresses only the BoolButton
		// without keepPressed.
		Put(Ended, 4, 2, 0, 0);
		Put(Ended, 6, 3);
		Assert.False(off.isPressed);
		Assert.True(keep.isPressed);
		// ButtonNew answers the camera's OnMouseDown, until EventMaskDisabler clears the mask.
		ButtonNew n = Thing<ButtonNew>(-2);
		n.control = t;
		n.methodToCall = "OnTouchUp";
		Put(Began, -2);
		Camera.main.gameObject.AddComponent<EventMaskDisabler>();
		Put(Began, -2);
		Assert.Equal("dmu", log);
	}

	static void Rolling()
	{
		Cam();
		Roller r = new GameObject("Roller").AddComponent<Roller>();
		r.SetEndY(1);
		Thing<RollerControl>(0).roller = r;
		// A drag 5 units up, then 5 down, each followed by ten frames, must leave the roller first
		// at SetEndY's 1 and then at 0. So it stops at its ends instead of following the full
		// drag.
		foreach (float y in new[] { 5f, -5f })
		{
			Put(Began, 0);
			Put(Moved, 0, 0, y);
			Put(Ended, 0, 0, y, 10);
			Assert.Equal(y > 0 ? 1 : 0, r.transform.localPosition.y);
		}
	}

	static void Fit()
	{
		string[] a = ((string)AppContext.GetData("screen")).Split(' ');
		int w = Screen.width = int.Parse(a[0]), h = Screen.height = int.Parse(a[1]);
		// raw is the long side over the short side; range keeps it in landscape and inverts it in
		// portrait. For 1024x768, both are 1.333. For 720x1280, raw is 1.778 and range is 0.5625.
		float raw = Math.Max(w, h) / (float)Math.Min(w, h), range = w > h ? raw : 1 / raw;
		Assert.Equal(a[2], Device.ScreenAspect.ToString());
		GameObject g = new GameObject("G");
		Transform p = new GameObject("P").transform;
		// The parent and child components are all in place before g is switched on.
		g.SetActive(false);
		p.parent = g.transform;
		g.transform.localPosition = p.localPosition = Vector3.one;
		g.AddComponent<Scale43>().scale = 0.5f;
		g.AddComponent<ScaleToRatio>();
		g.AddComponent<UIFloatingElement>();
		p.gameObject.AddComponent<UIFloatingElement>().type = UIFloatingElement.UIFloatType.Proportional;
		g.SetActive(true);
		Engine.Frame();
		// The expected scale is raw over 16:9, halved only for Ratio43: 1024x768 expects 0.5 ×
		// 1.333 / 1.778 = 0.375, and 1280x800 expects 0.9. Position expects 1 + 1.7777 - range,
		// which is 2.215 for 720x1280. The proportional child expects range / 1.7777, and g's
		// floating element must be gone after the frame.
		Assert.Equal((a[2] == "Ratio43" ? 0.5f : 1) * raw / 1.7777778f, g.transform.localScale.x, 5);
		Assert.Equal(1 + 1.7777f - range, g.transform.localPosition.x, 5);
		Assert.Equal(range / 1.7777f, p.localPosition.x, 5);
		Assert.Null(g.GetComponent<UIFloatingElement>());
	}

	static void Effects()
	{
		GameObject glow = new GameObject("Glow");
		Material g = glow.AddComponent<MeshRenderer>().material;
		glow.AddComponent<Glow>().glowTime = 1;
		ShineAdColony shine = new GameObject("Shine").AddComponent<ShineAdColony>();
		Material m = shine.gameObject.AddComponent<MeshRenderer>().material;
		shine.shineTime = 0.5f;
		shine.StartShining();
		// These record the glow's alpha and the shine's _Progress after each of 216 frames. The
		// glow is expected at 0, 0.5, 1, 0 and 1 at frames 0, 7, 15, 30 and 45, so it rises and
		// falls every 30 frames with glowTime 1.
		List<float> alpha = new List<float>(), shone = new List<float>();
		for (int i = 0; i < 216; i++)
		{
			Engine.Frame();
			alpha.Add(g.color.a);
			shone.Add(m.GetFloat("_Progress"));
			// stop is set after each frame is read, so it takes effect from frame 111.
			shine.stop = i > 110;
		}
		// Parked at frame 14, sweeping again 90 frames (3 s) on, not once stopped.
		Assert.Equal(new[] { 0, 5, 10, 0, 10 }, Array.ConvertAll(new[] { 0, 7, 15, 30, 45 }, i => (int)Math.Round(alpha[i] * 10)));
		// _Progress reads 0.6 mid-sweep at frame 8, -0.4 at rest and 1.4 as the sweep at frame 104
		// begins. The next sweep would start at 194, after stop was set, so frame 215 still reads
		// -0.4.
		Assert.Equal(new[] { 6, -4, -4, 14, -4 }, Array.ConvertAll(new[] { 8, 14, 103, 104, 215 }, i => (int)Math.Round(shone[i] * 10)));

		GameObject bar = new GameObject("Bar");
		bar.AddComponent<MeshFilter>().mesh = new Mesh { vertices = new[] { new Vector3(0, 0), new Vector3(0, 1), new Vector3(1, 0), new Vector3(1, 1) } };
		MeshBar mb = bar.AddComponent<MeshBar>();
		// SetProgress is called twice with the same value, yet the expected x reflects a single
		// application, so the test expects no compounding. The left edge stays at 0, and the right
		// edge moves to 0.51 × 1.035.
		mb.SetProgress(0.5f);
		mb.SetProgress(0.5f);
		Vector3[] v = bar.GetComponent<MeshFilter>().mesh.vertices;
		Assert.Equal(0, v[1].x);
		Assert.Equal(0.51 * 1.035, v[3].x, 5);

		Camera cam = new GameObject("Cam").AddComponent<Camera>();
		// The board must face along the camera's forward direction, not toward the camera's
		// position. Its forward is compared with the camera's within 1e-4.
		cam.transform.rotation = Quaternion.LookRotation(new Vector3(1, -1, 2), Vector3.up);
		Transform b = new GameObject("Board").transform;
		b.position = new Vector3(3, 1, 2);
		b.gameObject.AddComponent<CameraFacingBillboard>();
		// Count(2) runs before Count(0), so PlayerData.trainingRaces is 0 during the frame. The
		// expected texts therefore require each display to keep the count that was set when it was
		// added.
		GameObject two = Count(2), none = Count(0);
		Engine.Frame();
		Assert.True((b.rotation * Vector3.forward - cam.transform.rotation * Vector3.forward).magnitude < 1e-4f);
		Assert.Equal("2 training\nrace left!", two.GetComponent<TextMesh>().text);
		Assert.False(none.activeSelf);
	}

	static GameObject Count(int races)
	{
		PlayerData.trainingRaces = races;
		GameObject g = new GameObject("Count");
		g.AddComponent<TextMesh>();
		g.AddComponent<TrainingRaceCountDisplay>();
		return g;
	}
}
