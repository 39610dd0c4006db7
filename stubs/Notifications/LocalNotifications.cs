// Stand-in for the device's local notifications (the phone's notification scheduler): nothing is shown; every
// notification scheduled or cancelled is recorded in Scheduled and printed. A new schedule with an id already
// pending replaces it, as the device does. LaunchedFromId is the notification the app was opened from (-1: none).
// A reset of the engine (a fresh launch, as tests start) drops the records.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotifications
{
	public class Notification
	{
		public int Id;
		public string Title;
		public string Body;
		public long DelaySeconds;
		public long RepeatSeconds;
		public DateTime FireTime;
	}

	public static readonly List<Notification> Scheduled = new List<Notification>();

	public static int LaunchedFromId = -1;

	static LocalNotifications()
	{
		Engine.OnReset += () =>
		{
			Scheduled.Clear();
			LaunchedFromId = -1;
		};
	}

	public static void Schedule(int id, long delaySeconds, string title, string body, long repeatSeconds = 0)
	{
		Scheduled.RemoveAll(n => n.Id == id);
		Scheduled.Add(new Notification
		{
			Id = id,
			Title = title,
			Body = body,
			DelaySeconds = delaySeconds,
			RepeatSeconds = repeatSeconds,
			FireTime = DateTime.Now.AddSeconds(delaySeconds)
		});
		Console.WriteLine("[Notification] scheduled #" + id + " in " + delaySeconds + " s"
			+ (repeatSeconds > 0 ? " (every " + repeatSeconds + " s)" : "") + ": " + title + " | " + body);
	}

	public static void Cancel(int id)
	{
		int removed = Scheduled.RemoveAll(n => n.Id == id);
		Console.WriteLine("[Notification] cancelled #" + id + (removed == 0 ? " (none pending)" : ""));
	}
}
