using System;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs a test body in a fresh load of the game, the stand-ins, the host and these tests, so that
/// each test is a new launch with its own statics, as a phone starts the game anew.
/// </summary>
public static class Fresh
{
	static readonly string[] loadedAnew = { "Stubs", "Game", "Host", "Tests" };

	class Launch : AssemblyLoadContext
	{
		public Launch() : base(true)
		{
		}

		protected override Assembly Load(AssemblyName name)
		{
			return Array.IndexOf(loadedAnew, name.Name) < 0 ? null : LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll"));
		}
	}

	/// <summary>
	/// Calls the static method of that name on the type, inside a new launch.
	/// </summary>
	public static void Run(Type type, string method)
	{
		Launch launch = new Launch();
		TextWriter output = Console.Out;
		try
		{
			launch.LoadFromAssemblyPath(type.Assembly.Location).GetType(type.FullName)
				.GetMethod(method, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, null);
		}
		catch (TargetInvocationException e)
		{
			ExceptionDispatchInfo.Capture(e.InnerException).Throw();
		}
		finally
		{
			Console.SetOut(output);
			launch.Unload();
		}
	}

	/// <summary>
	/// Inside a launch: the game's log from here on, and the PlayerPrefs folder of this launch.
	/// </summary>
	public static StringWriter log;
	public static string data;

	/// <summary>
	/// Inside a launch: starts the game as the host does, with a new save folder unless one is given.
	/// </summary>
	public static void Start(bool tilt = false, bool offline = false, string dataFolder = null)
	{
		log = new StringWriter();
		Console.SetOut(log);
		data = dataFolder ?? Directory.CreateTempSubdirectory("racing").FullName;
		Program.Start(tilt, offline, data);
	}

	/// <summary>
	/// Inside a launch: runs host commands, one a line; returns the last one's text.
	/// </summary>
	public static string Do(params string[] commands)
	{
		string result = "";
		foreach (string command in commands)
		{
			result = Program.Do(command);
		}
		return result;
	}

	/// <summary>
	/// Inside a launch: the active object of that name, or null.
	/// </summary>
	public static GameObject Find(string name)
	{
		foreach (GameObject o in Engine.Objects)
		{
			if (o.name == name && o.activeInHierarchy)
			{
				return o;
			}
		}
		return null;
	}
}
