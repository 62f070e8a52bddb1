using UnityEngine;

/// <summary>
/// Launch-wide state: the race being set up, and the start of the services nothing else starts.
/// </summary>
public static class Global
{
	public static RaceData raceData;

	static bool initialized;

	/// <summary>
	/// Runs once per launch, however often the menu wakes.
	/// </summary>
	public static void Init()
	{
		if (initialized)
		{
			return;
		}
		initialized = true;
		EscapeButtonHandler.Init();
		StoreManager.Create();
		RecordingManager.Init();
		NameManager.Init();
		RatingManager.Init();
		GameServices.Init();
		Notifications.Set();
	}

	/// <summary>
	/// The rating prompt, then the sign-in prompt, asked once ever while not signed in.
	/// </summary>
	public static void LateInit()
	{
		RatingManager.TryShowing();
		if (!GameServices.IsPlayerAuthenticated() && PlayerPrefs.GetInt("GameServicesAsked", 0) == 0)
		{
			PlayerPrefs.SetInt("GameServicesAsked", 1);
			PlayerPrefs.Save();
			PopupGPS.Show();
		}
	}
}
