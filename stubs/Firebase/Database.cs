// Stand-in for the Firebase Realtime Database: the JSON tree is the "database" object of the services file's
// "firebase" section; writes change it in memory at once. A read answers at once with a snapshot, or never while
// there is no network (the SDK waits for a connection), which leaves the callers' timeouts to fire.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Stubs;
using UnityEngine;

namespace Firebase.Database
{
	public class FirebaseDatabase
	{
		static readonly FirebaseDatabase instance = new FirebaseDatabase();

		public static FirebaseDatabase DefaultInstance { get { return instance; } }

		public DatabaseReference GetReference(string path)
		{
			return new DatabaseReference(Split(path));
		}

		internal static JsonObject Root()
		{
			var firebase = ServiceData.Section("firebase");
			if (!(firebase["database"] is JsonObject))
			{
				firebase["database"] = new JsonObject();
			}
			return (JsonObject)firebase["database"];
		}

		internal static string[] Split(string path)
		{
			return path.Split('/').Where(s => s.Length > 0).ToArray();
		}

		/// <summary>The node at the path under node, or null.</summary>
		internal static JsonNode Find(JsonNode node, IEnumerable<string> path)
		{
			foreach (var key in path)
			{
				int index;
				if (node is JsonObject)
				{
					node = ((JsonObject)node)[key];
				}
				else if (node is JsonArray && int.TryParse(key, out index) && index >= 0 && index < ((JsonArray)node).Count)
				{
					node = ((JsonArray)node)[index];
				}
				else
				{
					return null;
				}
			}
			return node;
		}
	}

	public class Query
	{
		internal readonly string[] path;

		internal Query(string[] path)
		{
			this.path = path;
		}

		public ImmediateTask<DataSnapshot> GetValueAsync()
		{
			var offline = Application.internetReachability == NetworkReachability.NotReachable;
			return new ImmediateTask<DataSnapshot>(() =>
			{
				var node = FirebaseDatabase.Find(FirebaseDatabase.Root(), path);
				return new DataSnapshot(path.LastOrDefault(), node == null ? null : node.DeepClone());
			}, offline);
		}
	}

	public class DatabaseReference : Query
	{
		internal DatabaseReference(string[] path) : base(path)
		{
		}

		public DatabaseReference Child(string pathString)
		{
			return new DatabaseReference(path.Concat(FirebaseDatabase.Split(pathString)).ToArray());
		}

		/// <summary>Writes the value (null removes the node), creating the parents on the way.</summary>
		public Task SetValueAsync(object value)
		{
			JsonObject parent = FirebaseDatabase.Root();
			for (int i = 0; i < path.Length - 1; i++)
			{
				if (!(parent[path[i]] is JsonObject))
				{
					parent[path[i]] = new JsonObject();
				}
				parent = (JsonObject)parent[path[i]];
			}
			var key = path[path.Length - 1];
			if (value == null)
			{
				parent.Remove(key);
			}
			else
			{
				parent[key] = JsonNode.Parse(JsonSerializer.Serialize(value));
			}
			return Task.CompletedTask;
		}
	}

	public class DataSnapshot
	{
		readonly JsonNode node;

		internal DataSnapshot(string key, JsonNode node)
		{
			Key = key;
			this.node = node;
		}

		public string Key { get; private set; }

		public bool Exists { get { return node != null; } }

		public long ChildrenCount { get { return Children.Count(); } }

		public bool HasChildren { get { return ChildrenCount > 0; } }

		/// <summary>An object's children in the file's order, an array's by index.</summary>
		public IEnumerable<DataSnapshot> Children
		{
			get
			{
				if (node is JsonObject)
				{
					return ((JsonObject)node).Select(p => new DataSnapshot(p.Key, p.Value)).ToList();
				}
				if (node is JsonArray)
				{
					return ((JsonArray)node).Select((n, i) => new DataSnapshot(i.ToString(), n)).ToList();
				}
				return new List<DataSnapshot>();
			}
		}

		public DataSnapshot Child(string path)
		{
			var keys = FirebaseDatabase.Split(path);
			return new DataSnapshot(keys.LastOrDefault(), FirebaseDatabase.Find(node, keys));
		}

		public bool HasChild(string path)
		{
			return Child(path).Exists;
		}

		public string GetRawJsonValue()
		{
			return node == null ? null : node.ToJsonString();
		}

		/// <summary>As the SDK: a string, long, double or bool, a Dictionary for an object, a List for an array.</summary>
		public object GetValue(bool useExportFormat)
		{
			return ToObject(node);
		}

		static object ToObject(JsonNode value)
		{
			if (value == null)
			{
				return null;
			}
			if (value is JsonObject)
			{
				return ((JsonObject)value).ToDictionary(p => p.Key, p => ToObject(p.Value));
			}
			if (value is JsonArray)
			{
				return ((JsonArray)value).Select(ToObject).ToList();
			}
			var element = JsonSerializer.SerializeToElement(value);
			long number;
			switch (element.ValueKind)
			{
				case JsonValueKind.String:
					return element.GetString();
				case JsonValueKind.Number:
					return element.TryGetInt64(out number) ? (object)number : element.GetDouble();
				case JsonValueKind.True:
				case JsonValueKind.False:
					return element.GetBoolean();
				default:
					return null;
			}
		}
	}
}
