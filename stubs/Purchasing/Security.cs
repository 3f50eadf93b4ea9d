// Stand-in for Unity IAP's receipt validation: the generated tangle classes hold no keys, so no receipt validates.
using System;

namespace UnityEngine.Purchasing.Security
{
	public interface IPurchaseReceipt
	{
		string productID { get; }
	}

	class IAPSecurityException : Exception
	{
		public IAPSecurityException(string message) : base(message) { }
	}

	public static class GooglePlayTangle
	{
		public static byte[] Data() { return new byte[0]; }
	}

	public static class AppleTangle
	{
		public static byte[] Data() { return new byte[0]; }
	}

	public class CrossPlatformValidator
	{
		public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId) { }

		// With no store keys nothing can be checked, so every receipt is refused.
		public IPurchaseReceipt[] Validate(string unityIAPReceipt)
		{
			throw new IAPSecurityException("no store keys to check the receipt against");
		}
	}
}
