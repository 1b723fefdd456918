// Stand-in for Stan's Assets IOS Native StoreKit (SA.iOS.StoreKit): nothing is ever paid; finished transactions are kept.
using System;
using System.Collections.Generic;
using SA.Foundation.Templates;
using UnityEngine;

namespace SA.iOS.StoreKit
{
	public enum ISN_SKPaymentTransactionState
	{
		SKPaymentTransactionStatePurchasing = 0,
		SKPaymentTransactionStatePurchased = 1,
		SKPaymentTransactionStateFailed = 2,
		/// <summary>
		/// This stub has no member for 3, which StoreKit uses for a restored transaction.
		/// </summary>
		SKPaymentTransactionStateDeferred = 4
	}

	public enum ISN_SKError
	{
		SKErrorPaymentCancelled = 2
	}

	/// <summary>
	/// Empty in this stub; IOS Native's product carries an identifier, a localized title, a price
	/// and more.
	/// </summary>
	[Serializable]
	public class ISN_SKProduct
	{
	}

	[Serializable]
	public class ISN_SKPaymentTransaction
	{
		public string m_productIdentifier;
		public ISN_SKPaymentTransactionState m_state;
		SA_Error error;

		// A test builds the transaction it hands to an observer; unpaid by default (failed, cancelled).
		public ISN_SKPaymentTransaction(string productIdentifier)
			: this(productIdentifier, ISN_SKPaymentTransactionState.SKPaymentTransactionStateFailed,
				new SA_Error((int)ISN_SKError.SKErrorPaymentCancelled, "payment cancelled"))
		{
		}

		public ISN_SKPaymentTransaction(string productIdentifier, ISN_SKPaymentTransactionState state, SA_Error error)
		{
			m_productIdentifier = productIdentifier;
			m_state = state;
			this.error = error;
		}

		public string ProductIdentifier { get { return m_productIdentifier; } }
		public ISN_SKPaymentTransactionState State { get { return m_state; } }
		public SA_Error Error { get { return error; } }
	}

	public interface ISN_iSKPaymentTransactionObserver
	{
		void OnTransactionUpdated(ISN_SKPaymentTransaction transaction);
		void OnTransactionRemoved(ISN_SKPaymentTransaction result);
		bool OnShouldAddStorePayment(ISN_SKProduct result);
		void OnRestoreTransactionsComplete(SA_Result result);
	}

	public static class ISN_SKPaymentQueue
	{
		// Every transaction finished, in order.
		public static List<ISN_SKPaymentTransaction> finished = new List<ISN_SKPaymentTransaction>();

		public static void FinishTransaction(ISN_SKPaymentTransaction transaction)
		{
			finished.Add(transaction);
			Host.Write("ISN_SKPaymentQueue.FinishTransaction " + transaction.ProductIdentifier);
		}
	}
}
