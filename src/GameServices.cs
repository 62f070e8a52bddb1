/*
 * Wraps Play Game Services sign-in, leaderboards and achievements through the Prime31 plugin. Init
 * hooks the authentication events only once. On success the player's name goes to PlayerData, the
 * sign-in popup is hidden and the one-shot authAction runs. ReportTimes picks a leaderboard base
 * name, a lap threshold and a lap-achievement index from the track and its direction. It unlocks
 * the lap achievement when the lap is fast enough and builds prefixed leaderboard names, which
 * ReportScore maps to plugin IDs. Scores and achievements are sent only while the player is signed
 * in.
 */
using UnityEngine;
using Prime31;

public static class GameServices
{
	static bool initialized = false;

	const string prefsKey = "GameServicesAsked";

	/// <summary>
	/// Runs once after the next successful authentication and is then cleared.
	/// </summary>
	public static System.Action authAction = null;

	public enum AchievID
	{
		AllTracks,
		AllColors,
		AllCarsAllColors,
		AllCars,
		MaxSpeed1,
		MaxSpeed2,
		BarelyWon,
		EqualLaps,

		Track1Lap,
		Track2Lap,
		Track3Lap,
		Track4Lap,
		
		Track5Lap,
		Track6Lap
	}

	/// <summary>
	/// AllColors has no entry, so ReportAchiev silently does nothing for it.
	/// </summary>
	static readonly System.Collections.Generic.Dictionary<GameServices.AchievID, string> androidAchievIDMap = new System.Collections.Generic.Dictionary<GameServices.AchievID, string>()
	{
		{AchievID.AllTracks, "ACHIEVEMENT_ID_ALL_TRACKS"},
		{AchievID.AllCarsAllColors, "ACHIEVEMENT_ID_ALL_CARS_ALL_COLORS"},
		{AchievID.AllCars, "ACHIEVEMENT_ID_ALL_CARS"},

		{AchievID.MaxSpeed1, "ACHIEVEMENT_ID_MAX_SPEED_1"},
		{AchievID.MaxSpeed2, "ACHIEVEMENT_ID_MAX_SPEED_2"},
		{AchievID.BarelyWon, "ACHIEVEMENT_ID_BARELY_WON"},
		{AchievID.EqualLaps, "ACHIEVEMENT_ID_EQUAL_LAPS"},

		{AchievID.Track1Lap, "ACHIEVEMENT_ID_TRACK_1_LAP"},
		{AchievID.Track2Lap, "ACHIEVEMENT_ID_TRACK_2_LAP"},
		{AchievID.Track3Lap, "ACHIEVEMENT_ID_TRACK_3_LAP"},
		{AchievID.Track4Lap, "ACHIEVEMENT_ID_TRACK_4_LAP"},
		{AchievID.Track5Lap, "ACHIEVEMENT_ID_TRACK_5_LAP"},
		{AchievID.Track6Lap, "ACHIEVEMENT_ID_TRACK_6_LAP"}
	};

	static System.Collections.Generic.Dictionary<string, int> bj;

	public static void Init()
	{
		if (!initialized)
		{
			GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
			GPGManager.authenticationFailedEvent += authenticationFailedEvent;

			ListenForEvents ();
			initialized = true;
		}
	}

	static void authenticationSucceededEvent(string obj)
	{	
		PlayerData.name = PlayerName();
		PlayerData.LoggedWithGameService();

		PopupGPS.Hide(); 

		if (authAction != null)
		{
			authAction();
		}
		// Cleared whether or not it was set, so each assigned callback fires at most once.
		authAction = null;
	}

	static void authenticationFailedEvent(string obj)
	{
	}

	public static void AuthenticatePlayer()
	{
		PlayGameServices.authenticate();
	}

	public static bool IsPlayerAuthenticated()
	{
		return PlayGameServices.isSignedIn();
	}	

	public static void LogOut()
	{
		PlayGameServices.signOut();
	}

	public static void ShowLeaderboards()
	{
		PlayGameServices.showLeaderboards();
	}

	public static void ShowAchievements()
	{
		PlayGameServices.showAchievements();
	}

	public static void ReportTimes(TrackInfo trackInfo, float lapTime, float totalTime, bool reportTotalTime = true)
	{
		string leaderboardName = string.Empty;
		float lap1Time = 0f;
		int achievMultiTrackIndex = -1;

		// Index mapping: Monza 0, Canyon 1, reversed Monza 2, reversed Canyon 3, Country 4,
		// reversed Country 5. Any other track keeps an empty name, a threshold of 0 and index -1,
		// which no case in ReportLapAchiev matches.
		if (trackInfo.track == TrackInfo.Track.Monza)
		{
			if (trackInfo.reversed)
			{
				leaderboardName = "aznom";
				lap1Time = 127f;
				achievMultiTrackIndex = 2;
			}
			else
			{
				leaderboardName = "monza";
				lap1Time = 124f;
				achievMultiTrackIndex = 0;
			}
		}
		else if (trackInfo.track == TrackInfo.Track.Canyon)
		{
			if (trackInfo.reversed)
			{
				leaderboardName = "ravine";
				lap1Time = 71f;
				achievMultiTrackIndex = 3;
			}
			else
			{
				leaderboardName = "canyon";
				lap1Time = 70f;
				achievMultiTrackIndex = 1;
			}
		}
		else if (trackInfo.track == TrackInfo.Track.Country)
		{
			if (trackInfo.reversed)
			{
				leaderboardName = "highway";
				lap1Time = 76f;
				achievMultiTrackIndex = 5;
			}
			else
			{
				leaderboardName = "country";
				lap1Time = 77f;
				achievMultiTrackIndex = 4;
			}
		}

		// The threshold is inclusive. Example: a reversed Monza lap of 126.5 s is at most 127, so
		// index 2 unlocks Track3Lap and the time goes to "bestlap_aznom".
		if (lapTime <= lap1Time)
		{
			ReportLapAchiev(achievMultiTrackIndex);
		}

		ReportLapTime(leaderboardName, lapTime);
		
		if (reportTotalTime)
			ReportTotalTime(leaderboardName, totalTime);
	}

	public static void ReportLapTime(string trackLeaderboardName, float time)
	{
		ReportTime("bestlap_" + trackLeaderboardName, time);
	}

	public static void ReportTotalTime(string trackLeaderboardName, float time)
	{
		ReportTime("totaltime_" + trackLeaderboardName, time);
	}

	static void ReportTime(string leaderboardID, float time)
	{
		// Converts seconds to whole milliseconds, truncating. Example: 72.3456 s becomes 72345.
		long scoreRaw = (int)(time * 1000f);

		// A time reported while signed out is not stored or retried.
		if(IsPlayerAuthenticated())
		{
			ReportScore(leaderboardID, scoreRaw);
		}
	}

	public static void ReportAchiev(AchievID achievID)
	{
		if (IsPlayerAuthenticated())
		{
			string achievGameServicesID;

			if (androidAchievIDMap.TryGetValue(achievID, out achievGameServicesID))
			{
				PlayGameServices.unlockAchievement(achievGameServicesID, true);
			}
		}
	}

	public static void ReportLapAchiev(int trackIndex)
	{
		// Indexes outside 0 to 5 unlock nothing.
		switch(trackIndex)
		{
			case 0:
				ReportAchiev(AchievID.Track1Lap);
				break;
			case 1:
				ReportAchiev(AchievID.Track2Lap);
				break;
			case 2:
				ReportAchiev(AchievID.Track3Lap);
				break;
			case 3:
				ReportAchiev(AchievID.Track4Lap);
				break;
			case 4:
				ReportAchiev(AchievID.Track5Lap);
				break;
			case 5:
				ReportAchiev(AchievID.Track6Lap);
				break;
		}
	}

	private static void ScoreReported(string message)
	{
	}

	private static void ScoreReportFailed(string reason)
	{
	}

	private static void AchievReported(string message)
	{
	}
	
	private static void AchievReportFailed(string reason)
	{
	}

	private static void PlayerAuthenticated()
	{
		PlayerData.name = PlayerName();
		PlayerData.LoggedWithGameService();
		PopupGPS.Hide();
	}

	private static void PlayerAuthFailed(string reason)
	{

	}
	
	private static string PlayerName()
	{
		GPGPlayerInfo info = PlayGameServices.getLocalPlayerInfo();
		return info.name;
	}

	private static void ReportScore(string id, long val)
	{
		string playGameServicesID = string.Empty;

		// An unmatched id leaves the ID empty, and submitScore is still called with it.
		switch(id)
		{
			case "bestlap_monza":
				playGameServicesID = "LEADERBOARD_ID_BESTLAP_MONZA";
			break;
			case "totaltime_monza":
				playGameServicesID = "LEADERBOARD_ID_TOTALTIME_MONZA";
			break;

			case "bestlap_canyon":
				playGameServicesID = "LEADERBOARD_ID_BESTLAP_CANYON";
			break;
			case "totaltime_canyon":
				playGameServicesID = "LEADERBOARD_ID_TOTALTIME_CANYON";
			break;

			case "bestlap_aznom":
				playGameServicesID = "LEADERBOARD_ID_BESTLAP_AZNOM";
			break;
			case "totaltime_aznom":
				playGameServicesID = "LEADERBOARD_ID_TOTALTIME_AZNOM";
			break;

			case "bestlap_ravine":
				playGameServicesID = "LEADERBOARD_ID_BESTLAP_RAVINE";
			break;
			case "totaltime_ravine":
				playGameServicesID = "LEADERBOARD_ID_TOTALTIME_RAVINE";
			break;

			case "bestlap_country":
				playGameServicesID = "LEADERBOARD_ID_BESTLAP_COUNTRY";
			break;
			case "totaltime_country":
				playGameServicesID = "LEADERBOARD_ID_TOTALTIME_COUNTRY";
			break;

			case "bestlap_highway":
				playGameServicesID = "LEADERBOARD_ID_BESTLAP_HIGHWAY";
			break;
			case "totaltime_highway":
				playGameServicesID = "LEADERBOARD_ID_TOTALTIME_HIGHWAY";
			break;
		}

		PlayGameServices.submitScore(playGameServicesID, val, string.Empty);
	}

	static void ListenForEvents()
	{
	}
	
	static void UnlistenFromEvents()
	{
	}
}
