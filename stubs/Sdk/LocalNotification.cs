// Stand-in for the maker's local-notification plug-in: scheduled notifications are kept in a list and logged.
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotification
{
	public class Scheduled
	{
		public int id;
		public long delay;
		public string title, message;
	}

	public static readonly List<Scheduled> scheduled = new List<Scheduled>();

	public static void SendNotification(int id, long delay, string title, string message, Color32 bgColor, bool sound, bool vibrate, bool lights, string bigIcon)
	{
		scheduled.RemoveAll(n => n.id == id);
		scheduled.Add(new Scheduled { id = id, delay = delay, title = title, message = message });
		Debug.Log("Notification " + id + " in " + delay + " s: " + title + " - " + message);
	}

	public static void CancelNotification(int id)
	{
		if (scheduled.RemoveAll(n => n.id == id) > 0)
			Debug.Log("Notification " + id + " cancelled");
	}
}
