/// <summary>
/// Glue between MoPub's rewarded video and the video badge; a watched video unlocks an
/// additional car.
/// </summary>
public static class AdColonyManager
{
	public static bool CanShowAd()
	{
		return AdManager.IsVideoReady();
	}

	public static void ShowAd()
	{
		AdManager.ShowVideo();
	}

	public static void AdAvailabilityChange(bool available, string zone)
	{
		if (AdColonyInstantVideo.instance != null)
		{
			AdColonyInstantVideo.instance.SetHasAd(available);
		}
		if (AdditionalCars.instance != null)
		{
			AdditionalCars.instance.RefreshState();
		}
	}

	/// <summary>
	/// A finished video unlocks the first still locked of "AdditionalCar6" to "AdditionalCar9".
	/// </summary>
	public static void V4VCResult(bool success, string name, int amount)
	{
		if (!success)
		{
			return;
		}
		for (int i = 6; i <= 9; i++)
		{
			if (SecurePrefs.GetString("AdditionalCar" + i, "0") == "0")
			{
				SecurePrefs.SetString("AdditionalCar" + i, "1");
				break;
			}
		}
		if (CarSelectPane.instance != null)
		{
			CarSelectPane.instance.RefreshLocks();
		}
	}
}
