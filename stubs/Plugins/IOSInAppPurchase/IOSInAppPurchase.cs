// Stand-in for the iOS in-app purchase bridge: a purchase answers unpaid; no purchase is ever reported paid.
using System;
using UnityEngine;

public class IOSInAppPurchase : MonoBehaviour
{
	// Receipt of a paid purchase; never raised here.
	public static event Action<string> OnPurchaseSuccessEvent;

	public bool isBuySuccess;

	// "1" shows the store's waiting overlay, "0" hides it: there is no overlay here.
	public void OnBringWaitingPage(string show) { }

	public void Purchase(string productId)
	{
		isBuySuccess = false;
		Debug.Log("IOSInAppPurchase Purchase " + productId + ": unpaid");
	}
}
