/*
 * Checks small helpers: tamper-checked prefs and the hash behind them, the JSON printer's layout,
 * a delegate-based equality comparer, the Debug wrapper's console output, and the periodic
 * analytics ping. Scenarios that read output point Console at a StringWriter first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using Xunit;

public class RulesTests
{
	[Fact]
	public void SecurePrefsAndHashes() => Fresh.Run(typeof(RulesTests), nameof(Prefs));

	[Fact]
	public void JsonPrinterNests() => Fresh.Run(typeof(RulesTests), nameof(Json));

	[Fact]
	public void ComparerUsesItsFunctions() => Fresh.Run(typeof(RulesTests), nameof(Comparer));

	[Fact]
	public void DebugWrapperForwards() => Fresh.Run(typeof(RulesTests), nameof(Debugging));

	[Fact]
	public void AutoPingResetsEachInterval() => Fresh.Run(typeof(RulesTests), nameof(Ping));

	static void Prefs()
	{
		string dir = Engine.dataFolder = Directory.CreateTempSubdirectory("prefs").FullName;
		SecurePrefs.SetString("Name", "Kim");
		// A read with no data folder must not throw, and the value is still there once the folder
		// returns.
		Engine.dataFolder = null;
		SecurePrefs.GetString("Name", "-");
		Engine.dataFolder = dir;
		Assert.Equal("Kim", SecurePrefs.GetString("Name", "-"));
		// A value written behind SecurePrefs is rejected and the default returned, even with a
		// Name_h made by HashWWW.
		PlayerPrefs.SetString("Name", "Kym");
		Assert.Equal("-", SecurePrefs.GetString("Name", "-"));
		PlayerPrefs.SetString("Name", "Kim");
		PlayerPrefs.SetString("Name_h", Hasher.HashWWW("Kim"));
		Assert.Equal("-", SecurePrefs.GetString("Name", "-"));
		string h = Hasher.HashWWW("abc");
		// HashWWW is the lowercase hex MD5 of the UTF-8 input with a fixed suffix appended.
		Assert.Equal(Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes("abcpass"))), h);
		Assert.True(Hasher.IsHashOf("abc", h));
	}

	static void Json()
	{
		var d = new Dictionary<string, object> { { "a", 1 }, { "d", new Dictionary<string, object> { { "b", new List<int> { 1, 2 } } } }, { "e", new string[0] } };
		// Each entry prints as " key => value" on its own line; a nested dictionary prints as
		// dict( with its lines indented by a tab, then a ) line; lists and arrays are comma-joined
		// inside array(), and empty ones print as array().
		Assert.Equal(" a => 1\n d => dict(\n\t b => array(1,2)\n)\n e => array()\n", JSONPrinter.Print(d));
	}

	static void Comparer()
	{
		var c = new GenericEqualityComparer<string>((x, y) => x.ToLower() == y.ToLower(), x => x.ToLower().GetHashCode());
		// Case-insensitive equality plus a matching hash merges "Ab" and "aB" into one entry.
		Assert.Single(new HashSet<string>(c) { "Ab", "aB" });
		// Without a hash function every hash is 0; with one, null is refused with
		// ArgumentNullException.
		Assert.Equal(0, new GenericEqualityComparer<string>((x, y) => x == y).GetHashCode("Ab"));
		Assert.Throws<ArgumentNullException>(() => c.GetHashCode((string)null));
	}

	static void Debugging()
	{
		StringWriter w = new StringWriter();
		Console.SetOut(w);
		Debug.Log("one");
		Debug.LogWarning("two");
		Debug.LogError("three");
		// Log prints the text as is, while warnings and errors get a prefix, one line each.
		Assert.Equal("one|Warning: two|Error: three|", w.ToString().Replace(Environment.NewLine, "|"));
		Assert.Throws<NullReferenceException>(() => Debug.LogWarning(null));
		// Assert.Throws needs the exact type, so a failed Debug.Assert throws Exception itself.
		Assert.Throws<Exception>(() => Debug.Assert(false));
	}

	static void Ping()
	{
		StringWriter w = new StringWriter();
		Console.SetOut(w);
		// Four 0.25 s frames against a 0.3 s interval: the clock reaches 0.5 on frames 2 and 4 and
		// resets to 0 each time, giving two pings; carrying the 0.2 over would give three.
		Engine.step = 0.25f;
		new GameObject("Ping").AddComponent<AnalyticsAutoPing>().pingInterval = 0.3f;
		RaceTests.Frames(4);
		// Split yields one more piece than there are matches, so 3 means two pings.
		Assert.Equal(3, w.ToString().Split("Analytics: event AutoPing / autoHit_0.3s").Length);
	}
}
