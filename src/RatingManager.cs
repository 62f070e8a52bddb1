/*
 * Decides when to show the rating prompt. A launch countdown lives in PlayerPrefs under "Rate".
 * Init lowers it once per launch, and enough launches count as reached once it is zero or missing.
 * TryShowing shows the prompt at most once per session, only after a game has been played.
 */
using UnityEngine;

public static class RatingManager
{
	const string prefsKey = "Rate"; 

	public static bool hasPlayedAGame = false;

	static bool hasLaunchedEnoughTimes = false;

	static bool hasRatedThisSession = false;

	static string shopType = "AND";

	static string samsungProductID = string.Empty;

	static string manualMarketLink = string.Empty;
	
	public static void Init()
	{
		InitPlugin();
		
		int launches = PlayerPrefs.GetInt(prefsKey, 0);
		
		// A missing key reads as 0, so the very first launch already qualifies.
		if (launches <= 0)
		{
			hasLaunchedEnoughTimes = true;
		}
		else
		{
			launches--;
		}

		PlayerPrefs.SetInt(RatingManager.prefsKey, launches);
	}

	public static bool TryShowing()
	{
		if(hasPlayedAGame && hasLaunchedEnoughTimes && false==hasRatedThisSession)
		{
			hasRatedThisSession = true;

			// Writing 0 keeps later launches qualifying.
			PlayerPrefs.SetInt(RatingManager.prefsKey, 0);

			return Show();
		}

		return false;
	}
	
	private static void InitPlugin()
	{
	}
	
	private static bool Show()
	{
		bool retVal = false;
		
		if(string.IsNullOrEmpty(manualMarketLink))
		{
			retVal = RatingAndroid.Show(shopType, samsungProductID);
		}
		else
		{
			retVal = RatingAndroid.ShowWithManualLink(manualMarketLink);
		}
		
		return retVal;
	}
}
