// Stand-in for Firebase Storage: the files that exist are the "gs://bucket/path" addresses listed in the
// "storage" array of the services file's "firebase" section; an upload adds its address (in memory). A file's
// download address is an https URL, fetched with WWW like any picture; a missing file or no network fails.
using System;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Stubs;
using UnityEngine;

namespace Firebase.Storage
{
	public class FirebaseStorage
	{
		const string DefaultBucket = "gs://monotone.appspot.com";
		readonly string bucket;

		FirebaseStorage(string bucket)
		{
			this.bucket = bucket.TrimEnd('/');
		}

		public static FirebaseStorage DefaultInstance { get { return new FirebaseStorage(DefaultBucket); } }

		public static FirebaseStorage GetInstance(string url)
		{
			return new FirebaseStorage(url);
		}

		public StorageReference GetReference(string path)
		{
			return new StorageReference(bucket + "/" + path.TrimStart('/'));
		}
	}

	public class StorageReference
	{
		readonly string address;

		internal StorageReference(string address)
		{
			this.address = address;
		}

		static JsonArray Files()
		{
			var firebase = ServiceData.Section("firebase");
			if (!(firebase["storage"] is JsonArray))
			{
				firebase["storage"] = new JsonArray();
			}
			return (JsonArray)firebase["storage"];
		}

		static bool Online()
		{
			return Application.internetReachability != NetworkReachability.NotReachable;
		}

		public Task PutBytesAsync(byte[] bytes)
		{
			if (!Online())
			{
				return Task.FromException(new Exception("A network error has occurred."));
			}
			if (!Files().Any(f => (string)f == address))
			{
				Files().Add(address);
			}
			Debug.Log("Firebase Storage: uploaded " + bytes.Length + " bytes to " + address);
			return Task.CompletedTask;
		}

		public ImmediateTask<Uri> GetDownloadUrlAsync()
		{
			return new ImmediateTask<Uri>(() =>
			{
				if (!Online() || !Files().Any(f => (string)f == address))
				{
					throw new Exception("Object does not exist at location " + address);
				}
				var bucketAndPath = address.Substring("gs://".Length).Split(new[] { '/' }, 2);
				return new Uri("https://firebasestorage.googleapis.com/v0/b/" + bucketAndPath[0] + "/o/"
					+ Uri.EscapeDataString(bucketAndPath[1]) + "?alt=media");
			});
		}
	}
}
