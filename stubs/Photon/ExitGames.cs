// Stands in for the Photon client library types WebRpcResponse and the rooms' properties use (ExitGames.Client.Photon).
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace ExitGames.Client.Photon
{
	/// <summary>Photon's Hashtable: a missing key reads as null.</summary>
	public class Hashtable : Dictionary<object, object>
	{
		public new object this[object key]
		{
			get { object value; return TryGetValue(key, out value) ? value : null; }
			set { base[key] = value; }
		}
	}

	/// <summary>A server's answer to an operation; only its parameters are read.</summary>
	public class OperationResponse
	{
		public Dictionary<byte, object> Parameters = new Dictionary<byte, object>();
	}

	public static class SupportClass
	{
		/// <summary>"{key=value, key=value}"; a null dictionary gives "null".</summary>
		public static string DictionaryToString(IDictionary dictionary)
		{
			if (dictionary == null)
			{
				return "null";
			}
			StringBuilder sb = new StringBuilder("{");
			foreach (DictionaryEntry entry in dictionary)
			{
				if (sb.Length > 1)
				{
					sb.Append(", ");
				}
				sb.Append(entry.Key).Append('=').Append(entry.Value == null ? "null" : entry.Value.ToString());
			}
			return sb.Append('}').ToString();
		}
	}
}

namespace ExitGames.Client.Photon.LoadBalancing
{
	/// <summary>Parameter keys of a web RPC's answer.</summary>
	public class ParameterCode
	{
		public const byte WebRpcReturnMessage = 206;
		public const byte WebRpcReturnCode = 207;
		public const byte WebRpcParameters = 208;
		public const byte UriPath = 209;
	}
}
