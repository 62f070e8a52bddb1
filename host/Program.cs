// The start: a console host playing Unity's part; sets the device, loads the first level and runs typed commands.
using System;
using System.IO;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
	const string Help = "commands: look, tap NAME, drag NAME X, scroll NAME DY, back, wait N, online, offline, load LEVEL, quit";

	/// <summary>Options --tilt, --offline, --data DIR; then commands one a line until quit or end of input.</summary>
	public static void Main(string[] args)
	{
		bool tilt = args.Contains("--tilt"), offline = args.Contains("--offline");
		int d = Array.IndexOf(args, "--data");
		Start(tilt, offline, d >= 0 && d + 1 < args.Length ? args[d + 1] : Path.Combine(Directory.GetCurrentDirectory(), "save"));
		Console.WriteLine(Help);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			if (Console.IsInputRedirected)
			{
				Console.WriteLine("> " + line);
			}
			string result = Do(line);
			if (result.Length > 0)
			{
				Console.WriteLine(result);
			}
		}
	}

	/// <summary>Sets up the phone, registers the levels and steps until the menu is up.</summary>
	public static void Start(bool tilt, bool offline, string dataFolder)
	{
		Application.platform = RuntimePlatform.Android;
		Screen.width = 1280;
		Screen.height = 720;
		SystemInfo.supportsGyroscope = SystemInfo.supportsAccelerometer = tilt;
		Application.internetReachability = offline ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
		Engine.dataFolder = dataFolder;
		Levels.Register();
		Application.LoadLevel("Loader");
		Frames(60);
	}

	/// <summary>Runs one command, then steps 15 frames (wait N steps N, look steps first); returns its text (look's listing or an error line).</summary>
	public static string Do(string command)
	{
		string[] w = command.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
		{
			return "";
		}
		switch (w[0] + " " + (w.Length - 1))
		{
			case "look 0":
				Frames(15);
				return Look();
			case "tap 1":
			case "drag 2":
				GameObject g = Engine.Objects.FirstOrDefault(o => o.name == w[1] && o.activeInHierarchy);
				if (g == null || Camera.main == null)
				{
					return g == null ? "no active object named " + w[1] : "no camera to tap through";
				}
				float x = 0;
				if (w.Length == 3 && !float.TryParse(w[2], NumberStyles.Float, CultureInfo.InvariantCulture, out x))
				{
					return "not a number: " + w[2];
				}
				Vector3 a = Camera.main.WorldToScreenPoint(g.transform.position);
				Vector3 b = w.Length == 3 ? Camera.main.WorldToScreenPoint(new Vector3(x, g.transform.position.y, g.transform.position.z)) : a;
				Engine.Touch(TouchPhase.Began, a);
				Engine.Frame();
				// A drag moves in five steps.
				for (int i = 1; i <= 5 && w.Length == 3; i++)
				{
					Engine.Touch(TouchPhase.Moved, new Vector2(a.x + (b.x - a.x) * i / 5f, a.y));
					Engine.Frame();
				}
				Engine.Touch(TouchPhase.Ended, b);
				Engine.Frame();
				break;
			case "scroll 2":
				ScrollRect view = Engine.Objects.FirstOrDefault(o => o.name == w[1] && o.activeInHierarchy)?.GetComponent<ScrollRect>();
				if (view == null || !float.TryParse(w[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float dy))
				{
					return view == null ? "no active scroll view named " + w[1] : "not a number: " + w[2];
				}
				// As Unity's event system: begin, five drag steps with a frame after each while dragging lasts, end.
				PointerEventData e = new PointerEventData { dragging = true, delta = new Vector2(0, dy / 5) };
				view.OnBeginDrag(e);
				for (int i = 0; i < 5 && e.dragging; i++)
				{
					view.OnDrag(e);
					Engine.Frame();
				}
				if (e.dragging)
				{
					view.OnEndDrag(e);
				}
				break;
			case "back 0":
				Engine.Key(KeyCode.Escape);
				break;
			case "wait 1":
				if (!int.TryParse(w[1], out int frames))
				{
					return "not a number: " + w[1];
				}
				Frames(frames);
				return "";
			case "online 0":
			case "offline 0":
				Application.internetReachability = w[0] == "online" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
				break;
			case "load 1":
				Application.LoadLevel(w[1]);
				break;
			case "quit 0":
				Application.Quit();
				return "";
			default:
				return "unknown command: " + command.Trim() + " (" + Help + ")";
		}
		Frames(15);
		return "";
	}

	static void Frames(int n)
	{
		for (int i = 0; i < n && !Engine.quit; i++)
		{
			Engine.Frame();
		}
	}

	/// <summary>
	/// Active objects with a collider ([tap]) or a text, under their ancestors in tree order, indented
	/// by depth; sliders and the steering underlay show their x.
	/// </summary>
	static string Look()
	{
		var shown = new System.Collections.Generic.HashSet<Transform>();
		foreach (GameObject g in Engine.Objects)
		{
			if (g.activeInHierarchy && (g.GetComponent<BoxCollider>() || g.GetComponent<TextMesh>() || g.GetComponent<UnityEngine.UI.Text>() || g.name == "SelectedUnderlay"))
			{
				for (Transform t = g.transform; t != null && shown.Add(t); t = t.parent)
				{
				}
			}
		}
		StringBuilder s = new StringBuilder("level " + Application.loadedLevelName);
		foreach (GameObject g in Engine.Objects.Where(o => o.transform.parent == null).SelectMany(o => Tree(o.transform)).Where(t => shown.Contains(t)).Select(t => t.gameObject))
		{
			s.Append('\n');
			for (Transform t = g.transform.parent; t != null; t = t.parent)
			{
				s.Append("  ");
			}
			s.Append(g.name);
			TextMesh m = g.GetComponent<TextMesh>();
			UnityEngine.UI.Text u = g.GetComponent<UnityEngine.UI.Text>();
			string text = m ? m.text : u ? u.text : null;
			if (g.GetComponent<BoxCollider>())
			{
				s.Append(" [tap]");
			}
			if (!string.IsNullOrEmpty(text))
			{
				s.Append(" \"" + text.Replace("\n", " ") + "\"");
			}
			if (g.GetComponent<VolumeSlider>() || g.GetComponent<StoreUnlocker>() || g.name == "SelectedUnderlay")
			{
				s.Append(" x=" + g.transform.localPosition.x.ToString("0.00", CultureInfo.InvariantCulture));
			}
		}
		return s.ToString();
	}

	/// <summary>t, then each child's tree in order.</summary>
	static System.Collections.Generic.IEnumerable<Transform> Tree(Transform t)
	{
		yield return t;
		for (int i = 0; i < t.childCount; i++)
		{
			foreach (Transform k in Tree(t.GetChild(i)))
			{
				yield return k;
			}
		}
	}
}
