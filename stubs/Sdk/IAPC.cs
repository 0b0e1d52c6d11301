// Stand-in of the IAPC Google Play in-app purchase plugin (IAPCross, IAPCrossResult, Purchase, SkuDetail).
// Billing that answers unpaid: connecting and loading the inventory work, a purchase ends not bought.
// Only a test's own call (IAPCross.TestOnly_CompleteNextPurchase) makes a purchase end bought.
using System;
using System.Collections.Generic;
using Facebook.MiniJSON;

namespace IAPC.Android.Util
{
	public class Purchase
	{
		public enum PurchaseStates { PURCHASED = 0, CANCELED = 1 }

		public string ItemType;
		public string OrderId;
		public string ProductId;
		public string Token;
		public PurchaseStates PurchaseState;
		public DateTime PurchaseTimeByLocalDateTime;
		public string OriginalJson;
	}

	public class SkuDetail
	{
		public string ItemType;
		public string ProductId;
		public string Price;
		public string OrginalJson;
	}
}

namespace IAPC.Android.Core
{
	using IAPC.Android.Util;

	public class IAPCrossResult
	{
		// Google Play billing response codes
		public enum BillingResponseResults
		{
			OK = 0,
			USER_CANCELED = 1,
			BILLING_UNAVAILABLE = 3,
			DEVELOPER_ERROR = 5,
			ITEM_ALREADY_OWNED = 7,
			ITEM_NOT_OWNED = 8,
		}

		public bool IsSuccess;
		public string Message;
		public BillingResponseResults Response;

		internal IAPCrossResult(BillingResponseResults response, string message)
		{
			Response = response;
			IsSuccess = response == BillingResponseResults.OK;
			Message = message;
		}
	}

	public class IAPCross
	{
		public enum FakeResults { SUCCESS }

		public static IAPCross Instance = new IAPCross();

		public bool IsDebugEnable;
		// used by the plugin only inside the Unity editor; this stand-in is not the editor and never fakes a result
		public FakeResults FakeResultInEditor;
		public bool IsConnected { get; private set; }
		public bool IsConnectInProgress { get; private set; }
		public bool IsInventoryLoaded { get; private set; }

		public event Action<IAPCrossResult> OnConnectCompleteEvent;
		public event Action<IAPCrossResult, List<Purchase>, List<SkuDetail>> OnInventoryLoadCompleteEvent;
		public event Action<IAPCrossResult, Purchase> OnPurchaseCompleteEvent;
		public event Action<IAPCrossResult, Purchase> OnConsumeCompleteEvent;

		readonly List<string> m_skus = new List<string>();
		readonly List<Purchase> m_owned = new List<Purchase>();	// bought and not yet consumed
		readonly Dictionary<string, Purchase> m_nextBought = new Dictionary<string, Purchase>();

		public void Connect(string[] skus, string base64Key)
		{
			IsConnectInProgress = true;
			m_skus.Clear();
			m_skus.AddRange(skus);
			IsConnected = true;
			IsConnectInProgress = false;
			if (OnConnectCompleteEvent != null)
				OnConnectCompleteEvent(new IAPCrossResult(IAPCrossResult.BillingResponseResults.OK, "connected"));
		}

		public void LoadInventory()
		{
			if (!IsConnected)
			{
				if (OnInventoryLoadCompleteEvent != null)
					OnInventoryLoadCompleteEvent(new IAPCrossResult(IAPCrossResult.BillingResponseResults.BILLING_UNAVAILABLE, "not connected"), null, null);
				return;
			}
			List<SkuDetail> details = new List<SkuDetail>();
			foreach (string sku in m_skus)
			{
				// the store's price is not known here
				details.Add(new SkuDetail { ProductId = sku, ItemType = "inapp", Price = string.Empty,
					OrginalJson = "{\"productId\":" + Json.Quote(sku) + ",\"type\":\"inapp\"}" });
			}
			IsInventoryLoaded = true;
			if (OnInventoryLoadCompleteEvent != null)
				OnInventoryLoadCompleteEvent(new IAPCrossResult(IAPCrossResult.BillingResponseResults.OK, "inventory loaded"), new List<Purchase>(m_owned), details);
		}

		public void Purchase(string sku, string developerPayload)
		{
			IAPCrossResult result;
			Purchase purchase = m_owned.Find(p => p.ProductId == sku);
			if (!IsConnected)
				result = new IAPCrossResult(IAPCrossResult.BillingResponseResults.BILLING_UNAVAILABLE, "not connected");
			else if (purchase != null)
				result = new IAPCrossResult(IAPCrossResult.BillingResponseResults.ITEM_ALREADY_OWNED, "item already owned");
			else if (m_nextBought.TryGetValue(sku, out purchase))
			{
				m_nextBought.Remove(sku);
				purchase.OriginalJson = "{\"orderId\":" + Json.Quote(purchase.OrderId) + ",\"productId\":" + Json.Quote(sku)
					+ ",\"purchaseTime\":" + new DateTimeOffset(purchase.PurchaseTimeByLocalDateTime).ToUnixTimeMilliseconds()
					+ ",\"purchaseState\":0,\"developerPayload\":" + Json.Quote(developerPayload ?? string.Empty)
					+ ",\"purchaseToken\":" + Json.Quote(purchase.Token) + "}";
				m_owned.Add(purchase);
				result = new IAPCrossResult(IAPCrossResult.BillingResponseResults.OK, "purchased");
			}
			else
				result = new IAPCrossResult(IAPCrossResult.BillingResponseResults.USER_CANCELED, "not bought: this stand-in takes no payment");
			if (OnPurchaseCompleteEvent != null)
				OnPurchaseCompleteEvent(result, purchase);
		}

		public void Consume(string sku)
		{
			Purchase purchase = m_owned.Find(p => p.ProductId == sku);
			if (purchase != null)
				m_owned.Remove(purchase);
			if (OnConsumeCompleteEvent != null)
				OnConsumeCompleteEvent(purchase != null ? new IAPCrossResult(IAPCrossResult.BillingResponseResults.OK, "consumed")
					: new IAPCrossResult(IAPCrossResult.BillingResponseResults.ITEM_NOT_OWNED, "item not owned"), purchase);
		}

		// For tests only: the next Purchase of this sku ends bought, with this order id and token.
		public static void TestOnly_CompleteNextPurchase(string sku, string orderId, string token)
		{
			Instance.m_nextBought[sku] = new Purchase { ProductId = sku, OrderId = orderId, Token = token, ItemType = "inapp",
				PurchaseState = IAPC.Android.Util.Purchase.PurchaseStates.PURCHASED, PurchaseTimeByLocalDateTime = DateTime.Now };
		}
	}
}
