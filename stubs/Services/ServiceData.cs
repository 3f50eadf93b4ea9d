// Stand-in support: the data every service stand-in (Firebase, Facebook, Photon, ...) is fed from.
// The host loads one JSON file (host/services.json by default, or --services FILE); changes stay in memory.
using System.IO;
using System.Text.Json.Nodes;

namespace Stubs
{
	public static class ServiceData
	{
		static JsonObject root = new JsonObject();

		public static JsonObject Root { get { return root; } }

		public static void Load(string path)
		{
			root = JsonNode.Parse(File.ReadAllText(path)).AsObject();
		}

		/// <summary>The named section of the file, an empty object when the file has none.</summary>
		public static JsonObject Section(string name)
		{
			var node = root[name] as JsonObject;
			if (node == null)
			{
				node = new JsonObject();
				root[name] = node;
			}
			return node;
		}
	}
}
