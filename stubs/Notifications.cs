// Stand-in for the phone's local notifications (Unity.Notifications.Android): a sent notification
// is printed with its title, text and fire time.
using System;

namespace Unity.Notifications.Android {

	public enum Importance { Default }

	public class AndroidNotificationChannel {
		public string Id;

		public AndroidNotificationChannel(string id, string name, string description, Importance importance) {
			// Only the id is kept. The name, description and importance are dropped, although the
			// Android channel stores them.
			Id = id;
		}
	}

	public class AndroidNotification {
		public string Title, Text;
		public DateTime FireTime;

		public AndroidNotification(string title, string text, DateTime fireTime) {
			Title = title;
			Text = text;
			FireTime = fireTime;
		}
	}

	public static class AndroidNotificationCenter {
		public static void RegisterNotificationChannel(AndroidNotificationChannel channel) {
			Console.WriteLine("Notification channel: " + channel.Id);
		}

		public static void SendNotification(AndroidNotification notification, string channelId) {
			Console.WriteLine("Notification: " + notification.Title + " / " + notification.Text + " at " + notification.FireTime.ToString("yyyy-MM-dd HH:mm:ss"));
		}
	}
}
