// Stand-in for the Google Play billing plug-in (Prime31's GoogleIAB: the calls, GoogleIABManager's
// events, GooglePurchase, GoogleSkuInfo). Billing is supported and inventory queries answer (no owned
// purchases, a sku info for each sku asked for); every purchase answers as not paid: it fails as
// cancelled by the user. Only a test's own call (AnswerNextPurchasePaid) makes the next purchase answer
// paid. As on the phone, the answers come as events on a later frame, from the GoogleIABManager object.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchase
{
	public string orderId;
	public string productId;
	public string developerPayload;
	public string signature;
	public string originalJson;

	public override string ToString()
	{
		return string.Format("<GooglePurchase> productId: {0}, orderId: {1}, developerPayload: {2}", productId, orderId, developerPayload);
	}
}

public class GoogleSkuInfo
{
	public string productId;
	public string title;
	public string description;
	public string price;
}

public static class GoogleIAB
{
	private static bool _payNext = false;
	private static int _orders = 0;
	private static readonly Dictionary<string, GooglePurchase> _owned = new Dictionary<string, GooglePurchase>();

	public static void init(string publicKey)
	{
		GoogleIABManager.Answer(m => m.billingSupported());
	}

	// the skus' infos; nothing is owned unless bought and not consumed
	public static void queryInventory(string[] skus)
	{
		List<GooglePurchase> purchases = new List<GooglePurchase>(_owned.Values);
		List<GoogleSkuInfo> infos = new List<GoogleSkuInfo>();
		foreach (string sku in skus)
			infos.Add(new GoogleSkuInfo { productId = sku, title = sku, description = string.Empty, price = string.Empty });
		GoogleIABManager.Answer(m => m.queryInventorySucceeded(purchases, infos));
	}

	public static void purchaseProduct(string sku, string developerPayload)
	{
		if (!_payNext) {
			GoogleIABManager.Answer(m => m.purchaseFailed("Purchase canceled by the user (response: -1005:User canceled)"));
			return;
		}
		_payNext = false;

		GooglePurchase purchase = new GooglePurchase();
		purchase.orderId = string.Format("GPA.0000-0000-0000-{0:D5}", ++_orders);
		purchase.productId = sku;
		purchase.developerPayload = developerPayload;
		purchase.originalJson = string.Format("{{\"orderId\":\"{0}\",\"productId\":\"{1}\",\"developerPayload\":\"{2}\",\"purchaseState\":0}}", purchase.orderId, sku, developerPayload);
		purchase.signature = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(purchase.orderId));
		_owned[sku] = purchase;
		GoogleIABManager.Answer(m => m.purchaseSucceeded(purchase));
	}

	// an owned sku is consumed (can be bought again); one not owned fails
	public static void consumeProduct(string sku)
	{
		GooglePurchase purchase;
		if (_owned.TryGetValue(sku, out purchase)) {
			_owned.Remove(sku);
			GoogleIABManager.Answer(m => m.consumePurchaseSucceeded(purchase));
		}
		else {
			GoogleIABManager.Answer(m => m.consumePurchaseFailed("Item not owned: " + sku));
		}
	}

	// a test's own call: the next purchase answers paid
	public static void AnswerNextPurchasePaid()
	{
		_payNext = true;
	}

	internal static void Clear()
	{
		_payNext = false;
		_owned.Clear();
	}
}

// the plug-in's events, raised on the frame after the call from the GoogleIABManager object (made at the first call)
public class GoogleIABManager : MonoBehaviour
{
	public static event Action billingSupportedEvent = delegate { };
	public static event Action<string> billingNotSupportedEvent = delegate { };
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent = delegate { };
	public static event Action<string> queryInventoryFailedEvent = delegate { };
	public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent = delegate { };
	public static event Action<GooglePurchase> purchaseSucceededEvent = delegate { };
	public static event Action<string> purchaseFailedEvent = delegate { };
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent = delegate { };
	public static event Action<string> consumePurchaseFailedEvent = delegate { };

	private static GoogleIABManager _instance = null;
	private readonly List<Action<GoogleIABManager>> _answers = new List<Action<GoogleIABManager>>();

	internal static void Answer(Action<GoogleIABManager> answer)
	{
		if (_instance == null) {
			GameObject go = new GameObject("GoogleIABManager");
			DontDestroyOnLoad(go);
			_instance = go.AddComponent<GoogleIABManager>();
		}
		_instance._answers.Add(answer);
	}

	void Update()
	{
		Action<GoogleIABManager>[] answers = _answers.ToArray();
		_answers.Clear();
		foreach (Action<GoogleIABManager> answer in answers)
			answer(this);
	}

	// the Java side's messages to the manager
	internal void billingSupported() { billingSupportedEvent(); }
	internal void queryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) { queryInventorySucceededEvent(purchases, skus); }
	internal void purchaseFailed(string error) { purchaseFailedEvent(error); }
	internal void consumePurchaseSucceeded(GooglePurchase purchase) { consumePurchaseSucceededEvent(purchase); }
	internal void consumePurchaseFailed(string error) { consumePurchaseFailedEvent(error); }

	internal void purchaseSucceeded(GooglePurchase purchase)
	{
		purchaseCompleteAwaitingVerificationEvent(purchase.originalJson, purchase.signature);
		purchaseSucceededEvent(purchase);
	}

	void OnDestroy()
	{
		if (this == _instance) {
			_instance = null;
			GoogleIAB.Clear();
		}
	}
}
