// Stand-in for Unity's engine (UnityEngine): Application, device settings, Time, PlayerPrefs, Resources and Debug.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		IPhonePlayer = 8,
		Android = 11
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	public enum ThreadPriority
	{
		Low = 0,
		BelowNormal = 1,
		Normal = 2,
		High = 4
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static ThreadPriority backgroundLoadingPriority = ThreadPriority.BelowNormal;
		internal static string next;

		public static string loadedLevelName { get; internal set; } = "";

		/// <summary>Saves PlayerPrefs and sets Engine.quit.</summary>
		public static void Quit()
		{
			PlayerPrefs.Save();
			Engine.quit = true;
		}

		/// <summary>The level is loaded at the end of the frame.</summary>
		public static void LoadLevel(string name) => next = name;
		/// <summary>
		/// Returns nothing in this stub, unlike Unity, where LoadLevelAsync returns an
		/// AsyncOperation; here it queues the level just as LoadLevel does.
		/// </summary>
		public static void LoadLevelAsync(string name) => next = name;
	}

	public static class Screen
	{
		/// <summary>
		/// Plain settable fields starting at 1280 by 720 in this stub, unlike Unity, where width
		/// and height are read-only and report the real display.
		/// </summary>
		public static int width = 1280, height = 720;
	}

	public static class SystemInfo
	{
		/// <summary>
		/// Only supportsShadows is initialised to true; the gyroscope and accelerometer flags start
		/// false. All three are settable fields here, unlike Unity's read-only device report.
		/// </summary>
		public static bool supportsGyroscope, supportsAccelerometer, supportsShadows = true;
		public static string deviceModel = "Android phone";
	}

	public static class Time
	{
		internal static double now;

		public static float deltaTime => Engine.step;
	}

	/// <summary>Kept in memory; read from and saved to prefs.txt in Engine.dataFolder (a new folder reads afresh).</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string folder;

		static string Path => System.IO.Path.Combine(Engine.dataFolder, "prefs.txt");

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null || folder != Engine.dataFolder)
				{
					values = new Dictionary<string, string>();
					folder = Engine.dataFolder;
					if (folder != null && File.Exists(Path))
					{
						foreach (var l in File.ReadAllLines(Path).Where(l => l.Contains('=')))
						{
							values[Uri.UnescapeDataString(l.Remove(l.IndexOf('=')))] = Uri.UnescapeDataString(l.Substring(l.IndexOf('=') + 1));
						}
					}
				}
				return values;
			}
		}

		/// <summary>
		/// Values are kept as text, so a key set with SetString whose text parses as an int is read
		/// back by GetInt. Unity keeps the two types apart and returns the default instead.
		/// </summary>
		public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue;
		public static void SetInt(string key, int value) => Values[key] = value.ToString(CultureInfo.InvariantCulture);
		public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) ? v : defaultValue;
		public static void SetString(string key, string value) => Values[key] = value ?? "";

		public static void Save()
		{
			if (Engine.dataFolder != null)
			{
				Directory.CreateDirectory(Engine.dataFolder);
				File.WriteAllLines(Path, Values.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value)));
			}
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		/// <summary>A registered prefab, else a file under Engine.resourcesFolder (any extension) as a TextAsset, else null.</summary>
		public static Object Load(string path)
		{
			if (Engine.prefabs.TryGetValue(path, out var o))
			{
				return o;
			}
			var dir = System.IO.Path.Combine(Engine.resourcesFolder, System.IO.Path.GetDirectoryName(path) ?? "");
			var n = System.IO.Path.GetFileName(path);
			var f = Directory.Exists(dir) ? Directory.GetFiles(dir, n + ".*").FirstOrDefault() : null;
			return f == null ? null : new TextAsset { name = n, text = File.ReadAllText(f) };
		}
	}

	/// <summary>Writes one line a call to Console.Out; warnings and errors are prefixed.</summary>
	public static class Debug
	{
		public static bool isDebugBuild = true;

		public static void Log(object message) => Console.Out.WriteLine(message);
		public static void Log(object message, Object context) => Log(message);
		public static void LogWarning(object message) => Log("Warning: " + message);
		public static void LogWarning(object message, Object context) => LogWarning(message);
		public static void LogError(object message) => Log("Error: " + message);
		public static void LogError(object message, Object context) => LogError(message);
		public static void LogException(Exception e) => LogError(e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());

		/// <summary>
		/// DrawLine and DrawRay draw nothing in this stub, unlike Unity, which shows the line in
		/// the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest)
		{
		}

		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest)
		{
		}
	}
}
