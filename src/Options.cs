/*
 * Holds the steering mode and the two volumes in static fields, filling all three from PlayerPrefs
 * the first time any getter or setter runs. Each setter writes the new value straight back to
 * PlayerPrefs. Volumes are stored as ints in thousandths and default to 1000, which is full
 * volume. The volume setters fire their change event only after storing. Save only hands on to
 * PlayerPrefs.Save.
 */
using UnityEngine;

/// <summary>
/// Player settings in PlayerPrefs, read on first use; volumes run from 0 to 1 (stored in
/// thousandths).
/// </summary>
public static class Options
{
	public static event EventExtensions.EventDelegate MusicVolumeChanged;
	public static event EventExtensions.EventDelegate SoundVolumeChanged;

	static bool loaded;
	static bool gyro;
	static float music;
	static float sound;

	public static bool SteeringWithGyro
	{
		get { Load(); return gyro; }
		set { Load(); gyro = value; PlayerPrefs.SetInt("SteeringWithGyro", value ? 1 : 0); }
	}

	public static float MusicVolume
	{
		get { Load(); return music; }
		set
		{
			Load();
			music = value;
			// Adding 0.5 before the cast rounds to the nearest thousandth: 0.6 gives 600.5, which
			// is stored as 600.
			PlayerPrefs.SetInt("MusicVolume", (int)(music * 1000f + 0.5f));
			EventExtensions.EventExtensions.Fire(MusicVolumeChanged);
		}
	}

	public static float SoundVolume
	{
		get { Load(); return sound; }
		set
		{
			Load();
			sound = value;
			PlayerPrefs.SetInt("SoundVolume", (int)(sound * 1000f + 0.5f));
			EventExtensions.EventExtensions.Fire(SoundVolumeChanged);
		}
	}

	static void Load()
	{
		if (!loaded)
		{
			loaded = true;
			gyro = PlayerPrefs.GetInt("SteeringWithGyro", 0) == 1;
			music = PlayerPrefs.GetInt("MusicVolume", 1000) / 1000f;
			sound = PlayerPrefs.GetInt("SoundVolume", 1000) / 1000f;
		}
	}

	/// <summary>
	/// Writes the settings to disk.
	/// </summary>
	public static void Save()
	{
		PlayerPrefs.Save();
	}
}
