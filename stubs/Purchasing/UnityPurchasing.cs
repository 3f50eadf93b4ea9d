// Stand-in for Unity IAP's store: products priced from services.json "store"; purchases answer unpaid unless a test sets StoreStandIn.PayNextPurchase.
using System.Collections.Generic;
using System.Globalization;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine.Purchasing
{
	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IExtensionProvider { }

	/// <summary>Test-only switch: the next purchase is paid and reaches ProcessPurchase with a receipt.</summary>
	public static class StoreStandIn
	{
		public static bool PayNextPurchase;
	}

	public static class UnityPurchasing
	{
		// "store": { "currency": "JPY", "symbol": "¥", "prices": { storeSpecificId: price, ... } }
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var store = Stubs.ServiceData.Section("store");
			var prices = store["prices"] as JsonObject;
			string currency = store["currency"] == null ? "" : (string)store["currency"];
			string symbol = store["symbol"] == null ? "" : (string)store["symbol"];
			var list = new List<Product>();
			foreach (var d in builder.products) {
				var price = prices == null ? null : prices[d.storeSpecificId];
				decimal value = price == null ? 0m : price.GetValue<decimal>();
				var meta = new ProductMetadata(symbol + value.ToString("#,0.##", CultureInfo.InvariantCulture), value, currency);
				list.Add(new Product(d, meta, price != null));
			}
			if (!list.Exists(p => p.availableToPurchase)) {
				listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
				return;
			}
			var controller = new StoreController(listener, new ProductCollection(list));
			// The listener hears at once, inside Initialize, whereas Unity IAP reports
			// initialization later, asynchronously.
			listener.OnInitialized(controller, controller);
		}
	}

	class StoreController : IStoreController, IExtensionProvider
	{
		static readonly JsonSerializerOptions plain = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
		readonly IStoreListener listener;
		int transactions;

		public ProductCollection products { get; private set; }

		public StoreController(IStoreListener listener, ProductCollection products)
		{
			this.listener = listener;
			this.products = products;
		}

		// Answers at once, inside the caller's InitiatePurchase call.
		public void InitiatePurchase(Product product)
		{
			if (!StoreStandIn.PayNextPurchase) {
				listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				return;
			}
			StoreStandIn.PayNextPurchase = false;
			product.transactionID = "GPA.STANDIN-" + (++transactions);
			// The receipt keeps Unity IAP's Store, TransactionID and Payload shape, but its Google
			// json holds only orderId and productId, with no purchaseToken, and its signature is
			// empty.
			string json = JsonSerializer.Serialize(new Dictionary<string, string> {
				{ "orderId", product.transactionID }, { "productId", product.definition.storeSpecificId } }, plain);
			string payload = JsonSerializer.Serialize(new Dictionary<string, string> { { "json", json }, { "signature", "" } }, plain);
			product.receipt = JsonSerializer.Serialize(new Dictionary<string, string> {
				{ "Store", GooglePlay.Name }, { "TransactionID", product.transactionID }, { "Payload", payload } }, plain);
			listener.ProcessPurchase(new PurchaseEventArgs(product));
		}
	}
}
