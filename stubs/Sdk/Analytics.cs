// Stand-in for Unity Analytics (UnityEngine.Analytics): events and transactions are logged and kept.
using System;
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
	/// <summary>
	/// Keeps each event and transaction in static lists and writes it through Host, always
	/// returning Ok, whereas Unity sends them to its service and can report failures.
	/// </summary>
	public enum AnalyticsResult
	{
		Ok
	}

	public static class Analytics
	{
		public class Event
		{
			public string Name;
			public IDictionary<string, object> Data;
		}

		public class Purchase
		{
			public string ProductId;
			public decimal Amount;
			public string Currency;
			public string ReceiptPurchaseData;
			public string Signature;
		}

		public static List<Event> Events = new List<Event>();
		public static List<Purchase> Transactions = new List<Purchase>();

		public static AnalyticsResult CustomEvent(string customEventName)
		{
			return CustomEvent(customEventName, null);
		}

		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			Events.Add(new Event { Name = customEventName, Data = eventData });
			Host.Write("Analytics.CustomEvent " + customEventName);
			return AnalyticsResult.Ok;
		}

		public static AnalyticsResult Transaction(string productId, decimal amount, string currency, string receiptPurchaseData, string signature)
		{
			Transactions.Add(new Purchase { ProductId = productId, Amount = amount, Currency = currency, ReceiptPurchaseData = receiptPurchaseData, Signature = signature });
			Host.Write("Analytics.Transaction " + productId + " " + amount + " " + currency);
			return AnalyticsResult.Ok;
		}

		internal static void Reset()
		{
			Events.Clear();
			Transactions.Clear();
		}
	}
}
