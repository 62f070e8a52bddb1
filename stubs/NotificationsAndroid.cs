// Stand-in for the Android local notifications plugin: the schedule is kept in memory and logged.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class NotificationsAndroid
{
	/// <summary>
	/// Scheduled repeating notifications by id.
	/// </summary>
	public static Dictionary<int, (DateTime date, long periodMs, string ticker, string title, string message)> scheduled = new();

	public static void Init()
	{
	}

	public static void ClearAll(bool includeShown)
	{
		scheduled.Clear();
		Debug.Log("Notifications: cleared");
	}

	public static void SetRepeatingNotification(int id, DateTime date, long periodMs, string ticker, string title, string message)
	{
		scheduled[id] = (date, periodMs, ticker, title, message);
		Debug.Log("Notifications: #" + id + " at " + date.ToString("yyyy-MM-dd HH:mm") + " every " + TimeSpan.FromMilliseconds(periodMs).TotalDays + " days: " + title);
	}
}
