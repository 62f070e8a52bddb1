/// <summary>
/// The player's progress, kept in SecurePrefs.
/// </summary>
public static class PlayerData
{
	public static event EventExtensions.EventDelegate PremiumUnlockedEvent;

	public static bool premiumVersion;
	public static int trainingRaces = 1;
	public static string name = "Player";

	public static void Load()
	{
		premiumVersion = SecurePrefs.GetString("Premium", "0") == "1";
		trainingRaces = int.Parse(SecurePrefs.GetString("TrainingRaces", "1"));
		name = SecurePrefs.GetString("PlayerName", "Player");
	}

	static void Save()
	{
		SecurePrefs.SetString("Premium", premiumVersion ? "1" : "0");
		SecurePrefs.SetString("TrainingRaces", trainingRaces.ToString());
		SecurePrefs.SetString("PlayerName", name);
	}

	public static void PremiumBought()
	{
		premiumVersion = true;
		Save();
		EventExtensions.EventExtensions.Fire(PremiumUnlockedEvent);
	}

	/// <summary>
	/// Premium unlocks every track; the first two are always open.
	/// </summary>
	public static bool IsTrackUnlocked(int track)
	{
		return premiumVersion || track < 2;
	}

	/// <summary>
	/// Keeps the name from game services and that the player has signed in.
	/// </summary>
	public static void LoggedWithGameService()
	{
		SecurePrefs.SetString("GameServiceLogged", "1");
		Save();
	}
}
