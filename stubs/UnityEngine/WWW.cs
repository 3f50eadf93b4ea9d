// Stand-in for UnityEngine.WWW, the old download class: any address is answered at once with a blank placeholder
// picture of 200 x 200 (no network in this build), so `yield return www;` resumes on the next frame.
namespace UnityEngine
{
	public class WWW : CustomYieldInstruction
	{
		public WWW(string url)
		{
			texture = new Texture2D(200, 200);
			Debug.Log("WWW: " + url);
		}

		public Texture2D texture { get; private set; }

		public override bool keepWaiting { get { return false; } }
	}
}
