using UnityEngine;
using System;

/// <summary>
/// Buys and restores the in-app products through the app store. A product's index in
/// purchaseIDController is its index in GameData's purchased-item list; 0 is remove-ads.
/// </summary>
public class MyIAPManager : MonoBehaviour
{
	[Serializable]
	public class PurchaseID
	{
		public string purchaseID;
	}

	public static PurchaseID[] purchaseIDController = { new PurchaseID { purchaseID = "removeads" } };

	public void BuyProductID (string productId, int index)
	{
		if (AppStore.IsPaid (productId)) {
			Record (index);
		} else {
			Debug.Log ("Purchase failed: " + productId);
		}
	}

	public void RestorePurchases ()
	{
		for (int i = 0; i < purchaseIDController.Length; i++) {
			if (AppStore.IsPaid (purchaseIDController [i].purchaseID)) {
				Record (i);
			}
		}
	}

	void Record (int index)
	{
		int[] items = GameData.Instance.GetPurchaseItemList ();
		items [index] = 1;
		GameData.Instance.SetPurchasedItemList (items);
	}
}
