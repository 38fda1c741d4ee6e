/*
 * Keeps the player's currency, item counts and purchase records in PlayerPrefs behind a lazily
 * created singleton. BuyItem raises the two started events in order and then hands the item's name
 * to Billing.Purchase. Only a callback with paid true stores the purchase record and raises
 * InAppPurchuaseSuccess. ItemRealPurchuaseCheck reads that record back.
 */
using System;
using UnityEngine;

namespace IAP
{
	public class StoreManager
	{
		private static StoreManager instance;

		public static StoreManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new StoreManager();
				}
				return instance;
			}
		}

		public event Action<string> InAppPurchuaseStarted;

		private void OnInAppPurchuaseStarted(string iapName)
		{
			if (InAppPurchuaseStarted != null)
			{
				InAppPurchuaseStarted(iapName);
			}
		}

		public event Action<string> InAppPurchuaseStoreKitStarted;

		private void OnInAppPurchuaseStoreKitStarted(string iapName)
		{
			if (InAppPurchuaseStoreKitStarted != null)
			{
				InAppPurchuaseStoreKitStarted(iapName);
			}
		}

		public event Action<string> InAppPurchuaseSuccess;

		private void OnInAppPurchuaseSuccess(string iapName)
		{
			if (InAppPurchuaseSuccess != null)
			{
				InAppPurchuaseSuccess(iapName);
			}
		}

		public int CurrencyCount
		{
			get
			{
				// Zero until SetCurrencyCount has stored a value.
				return PlayerPrefs.GetInt("CurrencyCount", 0);
			}
		}

		public void SetCurrencyCount(int count)
		{
			PlayerPrefs.SetInt("CurrencyCount", count);
		}

		public void AddGameItems(GameItemID id, int count)
		{
			// Adds to the stored count; for example, rewind at 2 plus 3 becomes 5, and a negative
			// count subtracts.
			PlayerPrefs.SetInt(id.ToString(), PlayerPrefs.GetInt(id.ToString(), 0) + count);
		}

		public bool ItemRealPurchuaseCheck(string iapName, bool defaultValue)
		{
			// -1 marks no record, so the caller's default decides; 1 means bought, and any other
			// stored value means not bought.
			int record = PlayerPrefs.GetInt("purchased_" + iapName, -1);
			if (record == -1)
			{
				return defaultValue;
			}
			return record == 1;
		}

		public void BuyItem(IAPItemID id)
		{
			string iapName = id.ToString();
			OnInAppPurchuaseStarted(iapName);
			OnInAppPurchuaseStoreKitStarted(iapName);
			Billing.Purchase(iapName, delegate(bool paid)
			{
				if (paid)
				{
					PlayerPrefs.SetInt("purchased_" + iapName, 1);
					OnInAppPurchuaseSuccess(iapName);
				}
			});
		}
	}
}
