// Stand-in for Unity IAP's extension scaffolding (UnityEngine.Purchasing.Extension): module and store-configuration bases.
namespace UnityEngine.Purchasing.Extension
{
	public interface IPurchasingModule { }

	public interface IStoreConfiguration { }

	public abstract class AbstractPurchasingModule : IPurchasingModule { }
}
