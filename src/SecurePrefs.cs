using UnityEngine;

/// <summary>
/// PlayerPrefs strings stored with their hash under key + "_h"; a value that does not match its
/// hash reads as the default.
/// </summary>
public static class SecurePrefs
{
	public static string GetString(string key, string defaultValue)
	{
		string value = PlayerPrefs.GetString(key, defaultValue);
		return Hasher.IsPrefHashOf(value, PlayerPrefs.GetString(key + "_h", "")) ? value : defaultValue;
	}

	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
		PlayerPrefs.SetString(key + "_h", Hasher.HashPrefs(value));
		PlayerPrefs.Save();
	}
}
