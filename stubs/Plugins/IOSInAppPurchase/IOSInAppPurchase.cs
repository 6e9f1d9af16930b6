// Stand-in for the iOS in-app purchase bridge: a purchase answers unpaid; only a test's own call reports one paid.
using System;
using UnityEngine;

public class IOSInAppPurchase : MonoBehaviour
{
	// Receipt of a paid purchase.
	public static event Action<string> OnPurchaseSuccessEvent;

	public bool isBuySuccess;

	string pendingProduct;

	// "1" shows the store's waiting overlay, "0" hides it: there is no overlay here.
	public void OnBringWaitingPage(string show) { }

	public void Purchase(string productId)
	{
		isBuySuccess = false;
		pendingProduct = productId;
		Debug.Log("IOSInAppPurchase Purchase " + productId + ": unpaid");
	}

	// Only a test calls this: the pending purchase counts as paid, with the given receipt.
	public void ConfirmPendingPaymentForTest(string receipt)
	{
		if (pendingProduct == null) return;
		pendingProduct = null;
		if (OnPurchaseSuccessEvent != null) OnPurchaseSuccessEvent(receipt);
	}
}
