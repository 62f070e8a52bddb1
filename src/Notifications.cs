/*
 * Schedules four weekly repeating Android local notifications at 17:00, on Friday, Saturday,
 * Sunday and Wednesday, with IDs 0 to 3. Set first clears existing notifications through Init,
 * then finds the next occurrence of each weekday at the target hour.
 */
using UnityEngine;

using System;

public static class Notifications
{
	private static readonly int targetHour = 17;

	private static readonly string defaultTitle = "We haven't seen you for a while.";

	private static readonly string defaultMessage = "Hit the road and become the fastest driver ever!";

	public static void Init()
	{
		NotificationsAndroid.Init();
		NotificationsAndroid.ClearAll(true);
	}
	
	public static void Set()
	{
		Init();
		
		CreateNotificationNextWeekday(DayOfWeek.Friday, targetHour);
		CreateNotificationNextWeekday(DayOfWeek.Saturday, targetHour, 1);
		CreateNotificationNextWeekday(DayOfWeek.Sunday, targetHour, 2);
		CreateNotificationNextWeekday(DayOfWeek.Wednesday, targetHour, 3);
	}

	private static void CreateNotificationNextWeekday(DayOfWeek day, int hour, int id = 0)
	{
		DateTime date = NearestDay(day, hour);

		// A slot less than 4 hours away, or already past today, moves a week ahead. Example: on
		// Friday at 15:00 the Friday 17:00 slot is 2 hours away, so it is set for the next Friday.
		if ((date - System.DateTime.Now).TotalHours < 4)
		{	
			date = date.AddDays(7);
		}

		CreateNotification(date, defaultTitle, defaultMessage, id);
	}

	private static void CreateNotification(DateTime date, string title, string message, int id = 0)
	{		
		long period = 604800000L; // Every 7 days in milliseconds

		NotificationsAndroid.SetRepeatingNotification(
			id,
			date,
			period,
			"Race Now!",
			title,
			message
		);
	}
	
	private static DateTime NearestDay(DayOfWeek dayOfWeek, int hour) 
	{
		DateTime dt = DateTime.Now;
		// Days until the target weekday, in the range 0 to 6. Example: the target is Friday (5)
		// and today is Saturday (6), so (5 - 6 + 7) % 7 = 6.
		int add = ((int)dayOfWeek - (int)dt.DayOfWeek + 7) % 7;
		DateTime date = dt.AddDays(add);

		return new DateTime(date.Year, date.Month, date.Day, hour, 0, 0, date.Kind);
	}
}
