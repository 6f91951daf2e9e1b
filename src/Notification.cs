using System;
using Unity.Notifications.Android;

/// <summary>
/// Hands the game's reminders to the phone's local notifications, through one channel that is
/// registered before the first one is sent.
/// </summary>
public class Notification {

	public static Notification instance = new Notification();

	private const string channelId = "reminders";
	private bool channelRegistered;

	public void ScheduleCustom(string title, string text, TimeSpan delay) {
		if (!channelRegistered) {
			AndroidNotificationCenter.RegisterNotificationChannel(new AndroidNotificationChannel(channelId, "Reminders", "Free gift, work and sleep reminders", Importance.Default));
			channelRegistered = true;
		}
		AndroidNotificationCenter.SendNotification(new AndroidNotification(title, text, DateTime.Now.Add(delay)), channelId);
	}
}
