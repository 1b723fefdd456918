// Stand-in for Stan's Assets Ultimate Mobile (SA.CrossPlatform.UI review prompt, SA.CrossPlatform.Notifications client): requests are logged and kept.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SA.CrossPlatform.UI
{
	public static class UM_ReviewController
	{
		// How many times the rate prompt was asked for.
		public static int requests;

		public static void RequestReview()
		{
			requests++;
			Host.Write("UM_ReviewController.RequestReview");
		}
	}
}

namespace SA.CrossPlatform.Notifications
{
	public interface UM_iNotificationsClient
	{
		void RemovePendingNotification(int identifier);
	}

	public static class UM_NotificationCenter
	{
		// Every id asked to be removed, in order.
		public static List<int> removed = new List<int>();

		class Client_ : UM_iNotificationsClient
		{
			public void RemovePendingNotification(int identifier)
			{
				removed.Add(identifier);
				Host.Write("UM_NotificationCenter.RemovePendingNotification " + identifier);
			}
		}

		static readonly UM_iNotificationsClient client = new Client_();

		public static UM_iNotificationsClient Client { get { return client; } }
	}
}
