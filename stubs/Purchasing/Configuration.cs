// Stand-in for Unity IAP's configuration: the standard module, the builder that collects products, store ids.
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable }

	public static class GooglePlay
	{
		public const string Name = "GooglePlay";
	}

	public interface IGooglePlayConfiguration : IStoreConfiguration
	{
		void SetPublicKey(string key);
	}

	public class StandardPurchasingModule : AbstractPurchasingModule, IGooglePlayConfiguration
	{
		static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

		public static StandardPurchasingModule Instance() { return instance; }

		public bool useMockBillingSystem { get; set; }

		// The stand-in store checks nothing with this key.
		public void SetPublicKey(string key) { }
	}

	/// <summary>Store-specific product ids by store name.</summary>
	public class IDs : IEnumerable
	{
		readonly Dictionary<string, string> byStore = new Dictionary<string, string>();

		public void Add(string id, params string[] stores)
		{
			foreach (var store in stores) byStore[store] = id;
		}

		internal string For(string store, string fallback)
		{
			string id;
			return byStore.TryGetValue(store, out id) ? id : fallback;
		}

		public IEnumerator GetEnumerator() { return byStore.GetEnumerator(); }
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
		readonly IPurchasingModule module;

		ConfigurationBuilder(IPurchasingModule module) { this.module = module; }

		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
		{
			return new ConfigurationBuilder(first);
		}

		public T Configure<T>() where T : IStoreConfiguration
		{
			return (T)module;
		}

		// The stand-in store is Google Play, so a product's store id is its GooglePlay entry.
		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			products.Add(new ProductDefinition(id, storeIDs == null ? id : storeIDs.For(GooglePlay.Name, id)));
			return this;
		}
	}
}
