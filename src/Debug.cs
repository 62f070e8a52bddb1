/*
 * Replaces UnityEngine.Debug for the rest of the code with a global class of the same name, so
 * existing calls reach these wrappers. Every logging, drawing and assert method carries
 * [Conditional("DEBUG")], so without that symbol the compiler drops each call along with the
 * evaluation of its arguments. isDebugBuild is not conditional and always forwards to Unity.
 */
using UnityEngine;
using System;
using System.Diagnostics;

// Simple wrapper around Unity's DEBUG class. Methods can be disabled by removing the 
// DEBUG from the list of Scripting Define Symbols in Build options
public static class Debug
{
	public static bool isDebugBuild
	{
		get { return UnityEngine.Debug.isDebugBuild; }
	}

	[Conditional("DEBUG")]
	public static void Log(object message)
	{
		UnityEngine.Debug.Log(message);
	}

	[Conditional("DEBUG")]
	public static void Log(object message, UnityEngine.Object context)
	{
		UnityEngine.Debug.Log(message, context);
	}

	[Conditional("DEBUG")]
	public static void LogError(object message)
	{
		UnityEngine.Debug.LogError(message);
	}

	[Conditional("DEBUG")]
	public static void LogError(object message, UnityEngine.Object context)
	{
		UnityEngine.Debug.LogError(message, context);
	}

	[Conditional("DEBUG")]
	public static void LogWarning(object message)
	{
		// Unlike Log and LogError, the message is turned into a string here, so a null message
		// throws NullReferenceException.
		UnityEngine.Debug.LogWarning(message.ToString());
	}

	[Conditional("DEBUG")]
	public static void LogWarning(object message, UnityEngine.Object context)
	{
		UnityEngine.Debug.LogWarning(message.ToString(), context);
	}

	/// <summary>
	/// default(Color) has all four channels at zero, including alpha.
	/// </summary>
	[Conditional("DEBUG")]
	public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0f, bool depthTest = true)
	{
		UnityEngine.Debug.DrawLine(start, end, color, duration, depthTest);
	}

	[Conditional("DEBUG")]
	public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color), float duration = 0f, bool depthTest = true)
	{
		UnityEngine.Debug.DrawRay(start, dir, color, duration, depthTest);
	}

	[Conditional("DEBUG")]
	public static void Assert(bool condition)
	{
		if (!condition)
			throw new Exception();
	}
}
