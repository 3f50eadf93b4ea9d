/*
 * Singleton that wraps Unity IAP for five consumable coin packs. Start registers the products, and
 * OnInitialized keeps the controller and caches localized prices in metaDic, or a failure
 * schedules a retry. PurchaseCoin stores three callbacks and starts a purchase. The store later
 * calls ProcessPurchase or OnPurchaseFailed, which fire those callbacks. Because the callbacks are
 * single fields, each new PurchaseCoin replaces the handlers of any purchase still pending.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using System;
using System.Collections.Generic;

public class PurchaseManager : MonoBehaviour, IStoreListener
{
	private IStoreController controller;
	private IExtensionProvider extensions;
	
	private bool isInitialized = false;
	
	/// <summary>
	/// Set by the first instance to wake. Awake destroys any later copy, so Instance() returns null
	/// until some instance has run Awake.
	/// </summary>
	private static PurchaseManager _manager;
	private System.Action successAction;
	private System.Action failedAction;
	private System.Action canceledAction;

	/// <summary>
	/// Filled only in OnInitialized, keyed by generic coin ID. A product that is missing or not
	/// purchasable has no entry.
	/// </summary>
	public Dictionary<string, PurchaseMeta> metaDic = new Dictionary<string, PurchaseMeta>();

	public static PurchaseManager Instance()
	{
		return _manager;
	}
	
	void Awake()
	{
		if(_manager == null)
		{
			_manager = this;
			// Keeps the manager alive across scene loads so store callbacks still have a receiver.
			DontDestroyOnLoad(this);
		}
		else 
		{
			if (this != _manager) 
				Destroy(gameObject);
		}
	}

	// Use this for initialization
	void Start ()
	{
		Initialize();
	}
	
	void Initialize()
	{
		// Once OnInitialized has succeeded, later calls, including a retry already scheduled, do
		// nothing.
		if(isInitialized)
		{
			return;
		}
		
		var module = StandardPurchasingModule.Instance();
		
		module.useMockBillingSystem = true;
		
		var builder = ConfigurationBuilder.Instance(module);
		builder.Configure<IGooglePlayConfiguration>().SetPublicKey("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
		// Five products matches PurchaseID's indices 0 to 4, and a higher index would produce
		// empty IDs.
		for(int i = 0; i < 5; ++i)
		{
			// Each product is keyed by its generic ID. Its Google Play store ID is taken from
			// CoinIOSId, whose values match CoinAndroidId's.
			builder.AddProduct(PurchaseID.CoinId(i), ProductType.Consumable, new IDs()
				{
					{ PurchaseID.CoinIOSId(i), GooglePlay.Name }
				});
		}
		
		UnityPurchasing.Initialize(this, builder);
	}

	public bool IsInitialized()
	{
		return isInitialized;
	}
	
	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		// The flag is set before the prices are cached, so IsInitialized is true even if no
		// product turns out to be available.
		isInitialized = true;
		Debug.Log("success onInitialized");
		this.controller = controller;
		this.extensions = extensions;

		for(int i = 0; i < 5; ++i)
		{
			string id = PurchaseID.CoinId(i);
			Product product = controller.products.WithID(id);
			if(product != null && product.availableToPurchase)
			{
				Debug.Log("localaize : " + product.metadata.localizedPriceString);
				metaDic.Add(id, new PurchaseMeta(id, product.metadata.localizedPriceString));
			}
		}
		
		return;
	}
	
	public void OnInitializeFailed(InitializationFailureReason error)
	{
		// The retry schedules Initialize by its method name, so renaming that method stops the
		// retry without a compile error. Every failure schedules one more attempt.
		Debug.Log("failed purchase onInitialized : " + error.ToString());
		
		// 失敗したので１５秒ごとに実行してもらう
		Invoke("Initialize", 15);
	}
	
	/// <summary>
	/// A missing controller, a product that is absent or not purchasable, or any exception all run
	/// failedAction. On the success path only the purchase starts, and its result arrives later
	/// through ProcessPurchase or OnPurchaseFailed.
	/// </summary>
	void BuyProductID(string productId)
	{	
		// If Purchasing has been initialized ...
		try 
		{
			if (IsInitialized()) 
			{
				Product product = controller.products.WithID(productId);
				if(product != null && product.availableToPurchase)
				{
					Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
					controller.InitiatePurchase(product);
				}
				else
				{
					Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
					if(failedAction != null)
					{
						failedAction();
					}
				}
			}
			// ... otherwise ...
			else 
			{
				Debug.Log("BuyProductID FAIL. Not initialized.");
				if(failedAction != null)
				{
					failedAction();
				}
			}
		}
		// ... if there was a problem, ...
		catch (Exception e) 
		{
			Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
			if(failedAction != null)
			{
				failedAction();
			}
		}
	}
	
	// http://docs.applovin.com/unity/v5/purchase-tracking/を見ながら追加
	private void SendAppLovin(Product purchasedProduct)
	{
		CrossPlatformValidator validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(),Application.identifier);
		
		IPurchaseReceipt[] receiptArray = validator.Validate(purchasedProduct.receipt);
		
		foreach (IPurchaseReceipt receipt in receiptArray)
		{
			Dictionary<string, string> purchaseEvent = new Dictionary<string, string>();
			purchaseEvent.Add("amount", purchasedProduct.metadata.localizedPriceString);
			purchaseEvent.Add("currency", purchasedProduct.metadata.isoCurrencyCode);
			
			// Unwraps the Unity receipt envelope. The Payload string is parsed again as Google
			// Play's json/signature pair.
			UnityStorePurchaseReceipt usPR = JsonUtility.FromJson<UnityStorePurchaseReceipt>(purchasedProduct.receipt);
			string payload = usPR.Payload;
			if (!string.IsNullOrEmpty(payload))
			{
				GooglePlayPurchaseReceipt gPPR = JsonUtility.FromJson<GooglePlayPurchaseReceipt>(payload);
				if (gPPR.json != null && gPPR.signature != null)
				{
					purchaseEvent.Add("receipt_data", gPPR.json);
					purchaseEvent.Add("receipt_data_signature", gPPR.signature);
				}
			}
			AppLovin.TrackEvent("iap", purchaseEvent);
			Debug.Log("AppLovin TrackEvent");
		}
	}
	
	/// <summary>
	/// The success callback runs only when a receipt exists and validates to a known coin product.
	/// The method returns Complete every time, so the store treats the transaction as finished, and
	/// when validation is false no callback runs at all.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		ProductMetadata metadata = e.purchasedProduct.metadata;
		string transactionId = e.purchasedProduct.transactionID;
		string storeId = e.purchasedProduct.definition.storeSpecificId;
		decimal price = metadata.localizedPrice;
		string code = metadata.isoCurrencyCode;
		
		bool success = false;
		if(e.purchasedProduct.hasReceipt)
		{
			Debug.Log("receipt : " + e.purchasedProduct.receipt);
			success = ValidateReciept(e.purchasedProduct.receipt);
			SendAppLovin(e.purchasedProduct);
		}
		else
		{
			Debug.Log("you don't have a recipt!");
		}
		
		Debug.Log("ProcessPurchase transactionId : " + transactionId +", storeId : " + storeId + ", price : " + price + ", code : "+code);
		
		if(success)
		{
			SuccessAction();
		}
		
		return PurchaseProcessingResult.Complete;
	}
	
	// 不正な購入を防ぐ
	private bool ValidateReciept(string reciept)
	{
		var validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(),
		                                           Application.identifier);

		IPurchaseReceipt[] result = validator.Validate(reciept);

        Debug.Log("Receipt is valid. Contents:");
        foreach (IPurchaseReceipt receipt in result) 
		{
			for(int i =0; i < 5; ++i)
			{
				if(receipt.productID == PurchaseID.CoinAndroidId(i))
				{
					return true;
				}
			}
			
			Debug.Log(receipt.productID);
        }
		
		return false;
	}
	
	public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
	{
		Debug.Log("purhcasedFailed : " + p.ToString());
		// Cancellation is detected by comparing the enum's name text with "UserCancelled". Every
		// other reason counts as a failure.
		if(p.ToString() == "UserCancelled")
		{
			CanceledAction();
		}
		else
		{
			FailedAction();
		}
	}
	
	/// <summary>
	/// The three callbacks replace any set by an earlier call before the purchase is attempted.
	/// </summary>
	public void PurchaseCoin(int index,System.Action success,System.Action failed,System.Action canceled)
	{
		this.successAction = success;
		this.failedAction = failed;
		this.canceledAction = canceled;
		
		BuyProductID(PurchaseID.CoinId(index));
	}
	
	private void SuccessAction()
	{
		if(successAction != null)
		{
			successAction();
		}
	}
	
	private void FailedAction()
	{
		if(failedAction != null)
		{
			failedAction();
		}
	}
	
	private void CanceledAction()
	{
		if(canceledAction != null)
		{
			canceledAction();
		}
	}

	// Unity IAPが設定する識別子
	// http://docs.unity3d.com/ja/current/Manual/UnityIAPAdvancedValidatingReceipts.html
	// Unity Receipt Format
	// {
	//	  "Store": "AppleAppStore" | "GooglePlay" | "MacAppStore" | "AmazonAppStore" | "AmazonMAS" | "WindowsStore" | other,
	//	  "TransactionID": "12345678910111213" // Receipt's transaction id
	//	  "Payload": "<platform-specific JSON>" // "in-app purchase" payload from the IAP service
	// }
	// Payload for apple  : http://docs.unity3d.com/ja/current/Manual/UnityIAPAppleSandbox.html
	// {
	// 	  "Store":"AppleAppStore",
	// 	  "TransactionID":"<from StoreKit>",
	// 	  "Payload":"<base-64 encoded Apple AppStore receipt data>"
	//}
	//
	// Payload for google : http://docs.unity3d.com/ja/current/Manual/UnityIAPGooglePlaySandbox.html
	// {
	// 	  "Store":"GooglePlay",
	// 	  "TransactionID":"<from GooglePlay>",
	// 	  "Payload": {
	// 		  "json": "<Google Playã« launchPurchaseFlow ã«æ¸¡ãã JSONå½¢å¼ã®è³¼å¥ãªã¯ã¨ã¹ã/poc_product.jsonãå¼ç¨>",
	// 	      "signature": "<signature>" // Googleãè¿ãç½²å/poc_signature.base64ãå¼ç¨>"
	//      }
	// }
	public class UnityStorePurchaseReceipt
	{
		/// <summary>
		/// JsonUtility matches public fields to JSON keys by exact name, so these names must stay
		/// Store, Payload and TransactionID.
		/// </summary>
		public string Store;
		public string Payload;
		public string TransactionID;
	}

	/// <summary>
	/// Filled from the Payload string. Its field names must match the keys json and signature
	/// exactly.
	/// </summary>
	public class GooglePlayPurchaseReceipt
	{
		public string json;
		public string signature;
	}
}

/// <summary>
/// Pairs a generic coin product ID with its localized price string, for display.
/// </summary>
public class PurchaseMeta
{
	public string id = string.Empty;
	public string localizePrice = string.Empty;
	
	public PurchaseMeta(string metaId, string metaLocalizePrice)
	{
		id = metaId;
		localizePrice = metaLocalizePrice;
	}
	
	/// <summary>
	/// Maps indices 0 to 5 to coin counts. Any other index gives 0.
	/// </summary>
	public static int CoinNumber(int index)
	{
		if(index == 0)
		{
			return 3;
		}
		else if(index == 1)
		{
			return 250;
		}
		else if(index == 2)
		{
			return 800;
		}
		else if(index == 3)
		{
			return 3100;
		}
		else if(index == 4)
		{
			return 8000;
		}
		else if(index == 5)
		{
			return 17500;
		}
		else
		{
			return 0;
		}
	}
}
