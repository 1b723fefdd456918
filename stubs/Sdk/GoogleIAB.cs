// Stand-in for the Prime31 Google In-App Billing plug-in (global GoogleIAB): answers by message to the IAPmanager object (a purchase or consumption at the next frame); every purchase is unpaid unless a test sets paid.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class GoogleIAB
{
	public class Product
	{
		public string sku;
		public string price;
		public string currency;
	}

	// The store's catalogue: empty unless a test adds products.
	public static List<Product> products = new List<Product>();
	// false (default): a purchase answers onPurchaseFailed; true: onPurchaseSuccessful.
	public static bool paid;
	// Bought and not yet consumed.
	public static List<string> owned = new List<string>();
	// Every sku asked for with purchaseProduct, in order.
	public static List<string> purchases = new List<string>();
	// Answers go to this object; when null, to the object named "IAPmanager".
	public static GameObject listener;
	public static string publicKey;

	public static void init(string publicKey)
	{
		GoogleIAB.publicKey = publicKey;
		Host.Write("GoogleIAB.init");
	}

	// Answers itemListFailed when none of the skus is in products; else itemListRetrieved (sku -> price),
	// itemList (sku -> "price|currency") and AndroidItemListPurchased ("0".."n-1" -> owned sku).
	public static void queryInventory(string[] skus)
	{
		Host.Write("GoogleIAB.queryInventory " + string.Join(",", skus));
		Hashtable prices = new Hashtable();
		Hashtable details = new Hashtable();
		foreach (Product p in products)
		{
			if (Array.IndexOf(skus, p.sku) >= 0 && !prices.ContainsKey(p.sku))
			{
				prices[p.sku] = p.price;
				details[p.sku] = p.price + "|" + p.currency;
			}
		}
		if (prices.Count == 0)
		{
			Send("itemListFailed", null);
			return;
		}
		Hashtable bought = new Hashtable();
		for (int i = 0; i < owned.Count; i++)
			bought[i.ToString()] = owned[i];
		Send("itemListRetrieved", prices);
		Send("itemList", details);
		Send("AndroidItemListPurchased", bought);
	}

	public static void purchaseProduct(string sku)
	{
		Host.Write("GoogleIAB.purchaseProduct " + sku + (paid ? " paid" : " unpaid"));
		purchases.Add(sku);
		if (!paid)
		{
			SendLater("onPurchaseFailed", null);
			return;
		}
		owned.Add(sku);
		Hashtable h = new Hashtable();
		h["productID"] = sku;
		h["signature"] = "signature";
		h["originalJson"] = "{\"productId\":\"" + sku + "\"}";
		SendLater("onPurchaseSuccessful", h);
	}

	public static void consumeProduct(string sku)
	{
		Host.Write("GoogleIAB.consumeProduct " + sku);
		if (owned.Remove(sku))
			SendLater("onConsumeSuccessful", null);
		else
			SendLater("onConsumeFailed", null);
	}

	// A purchase or consumption is answered after the store's own dialog: at the next frame, not inside the call.
	static void SendLater(string message, object arg)
	{
		GameObject target = listener != null ? listener : GameObject.Find("IAPmanager");
		MonoBehaviour host = target != null ? target.GetComponent<MonoBehaviour>() : null;
		if (host == null)
			Send(message, arg);
		else
			host.StartCoroutine(Later(message, arg));
	}

	static IEnumerator Later(string message, object arg)
	{
		yield return null;
		Send(message, arg);
	}

	static void Send(string message, object arg)
	{
		GameObject target = listener != null ? listener : GameObject.Find("IAPmanager");
		if (target == null)
			return;
		if (arg == null)
			target.SendMessage(message);
		else
			target.SendMessage(message, arg);
	}

	internal static void Reset()
	{
		products.Clear();
		paid = false;
		owned.Clear();
		purchases.Clear();
		listener = null;
		publicKey = null;
	}
}
