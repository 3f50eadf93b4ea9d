// Stand-in for Unity IAP's product types: products, their definition and store metadata, purchase results.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum PurchaseProcessingResult { Complete }

	/// <summary>
	/// Only two of Unity IAP's failure reasons exist here; the library's enum also has others, such
	/// as PurchasingUnavailable and Unknown.
	/// </summary>
	public enum PurchaseFailureReason { UserCancelled, PaymentDeclined }

	public enum InitializationFailureReason { NoProductsAvailable }

	public class ProductDefinition
	{
		public string id { get; private set; }
		public string storeSpecificId { get; private set; }

		internal ProductDefinition(string id, string storeSpecificId)
		{
			this.id = id;
			this.storeSpecificId = storeSpecificId;
		}
	}

	public class ProductMetadata
	{
		public string localizedPriceString { get; private set; }
		public decimal localizedPrice { get; private set; }
		public string isoCurrencyCode { get; private set; }

		internal ProductMetadata(string priceString, decimal price, string currency)
		{
			localizedPriceString = priceString;
			localizedPrice = price;
			isoCurrencyCode = currency;
		}
	}

	public class Product
	{
		public ProductDefinition definition { get; private set; }
		public ProductMetadata metadata { get; private set; }
		public bool availableToPurchase { get; private set; }
		public string receipt { get; internal set; }
		public string transactionID { get; internal set; }
		public bool hasReceipt { get { return !string.IsNullOrEmpty(receipt); } }

		internal Product(ProductDefinition definition, ProductMetadata metadata, bool available)
		{
			this.definition = definition;
			this.metadata = metadata;
			availableToPurchase = available;
		}
	}

	public class ProductCollection
	{
		readonly List<Product> all;

		internal ProductCollection(List<Product> all) { this.all = all; }

		public Product WithID(string id)
		{
			return all.Find(p => p.definition.id == id || p.definition.storeSpecificId == id);
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; private set; }

		internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
	}
}
