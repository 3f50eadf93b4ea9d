// Stand-in for UnityEngine.WWW, the old download class: any address is answered at once with a blank placeholder
// picture of 200 x 200 (no network in this build), so `yield return www;` resumes on the next frame. Without
// internet, or for an address that is not an absolute URL, the download fails with an error.
using System;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		public WWW(string url)
		{
			texture = new Texture2D(200, 200);
			Debug.Log("WWW: " + url);
			if (Application.internetReachability == NetworkReachability.NotReachable) error = "Cannot resolve destination host";
			else if (!Uri.IsWellFormedUriString(url, UriKind.Absolute)) error = "Malformed URL";
		}

		public Texture2D texture { get; private set; }

		public string error { get; private set; }

		public override bool keepWaiting { get { return false; } }

		public void Dispose() { }
	}
}
