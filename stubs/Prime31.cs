// Stand-in for Prime31's Play Game Services plugin: a local player, scores and achievements kept in memory.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class GPGPlayerInfo
	{
		public string name;
	}

	public static class GPGManager
	{
		public static event Action<string> authenticationSucceededEvent;
		public static event Action<string> authenticationFailedEvent;

		internal static void Answer(bool ok, string message)
		{
			(ok ? authenticationSucceededEvent : authenticationFailedEvent)?.Invoke(message);
		}
	}

	public static class PlayGameServices
	{
		/// <summary>
		/// Best (lowest: the boards hold times) score per leaderboard id.
		/// </summary>
		public static Dictionary<string, long> scores = new();
		public static HashSet<string> achievements = new();
		static GPGPlayerInfo player;

		public static void authenticate()
		{
			Engine.Later(() =>
			{
				if (Application.internetReachability == NetworkReachability.NotReachable)
				{
					Debug.Log("Play Games: sign-in failed (offline)");
					GPGManager.Answer(false, "offline");
					return;
				}
				player = new GPGPlayerInfo { name = Environment.UserName };
				Debug.Log("Play Games: signed in as " + player.name);
				GPGManager.Answer(true, player.name);
			});
		}

		public static bool isSignedIn()
		{
			return player != null;
		}

		public static void signOut()
		{
			player = null;
			Debug.Log("Play Games: signed out");
		}

		public static GPGPlayerInfo getLocalPlayerInfo()
		{
			return player;
		}

		/// <summary>
		/// In this stub it only writes the scores to the log, unlike the plugin, which opens the
		/// Play Games leaderboard screen; showAchievements does the same for achievements.
		/// </summary>
		public static void showLeaderboards()
		{
			Debug.Log("Play Games: leaderboards: " + string.Join(", ", scores));
		}

		public static void showAchievements()
		{
			Debug.Log("Play Games: achievements: " + string.Join(", ", achievements));
		}

		public static void unlockAchievement(string id, bool showsCompletionNotification)
		{
			if (achievements.Add(id))
				Debug.Log("Play Games: achievement " + id + " unlocked");
		}

		public static void submitScore(string leaderboardId, long score, string tag)
		{
			long best;
			if (!scores.TryGetValue(leaderboardId, out best) || score < best)
				scores[leaderboardId] = score;
			Debug.Log("Play Games: score " + score + " on " + leaderboardId + ", best " + scores[leaderboardId]);
		}
	}
}
