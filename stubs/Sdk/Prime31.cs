// Stand-in for the Prime31 plug-ins (P31Error, Utils) and the androidLocalNotif bridge: notifications are kept, not shown.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class P31Error
	{
	}

	public static class Utils
	{
		public static void logObject(object obj)
		{
			Host.Write("Prime31.Utils.logObject " + obj);
		}
	}

	public static class androidLocalNotif
	{
		public class Notification
		{
			public int id;
			public long secondsFromNow;
			public string text;
		}

		// Scheduled notifications; a new one with the same id replaces the old one (as Android alarms do).
		public static List<Notification> scheduled = new List<Notification>();

		public static void setNotification(int id, long secondsFromNow, string text)
		{
			scheduled.RemoveAll(n => n.id == id);
			scheduled.Add(new Notification { id = id, secondsFromNow = secondsFromNow, text = text });
			Host.Write("androidLocalNotif.setNotification " + id + " " + secondsFromNow + " " + text);
		}
	}
}
