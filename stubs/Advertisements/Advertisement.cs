// Stand-in for Unity Ads (legacy API): an ad is ready (none if services.json "ads" has "unityAds": false), and showing one reports Finished at once.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		public static bool IsReady(string placementId)
		{
			var fill = Stubs.ServiceData.Section("ads")["unityAds"];
			return fill == null || (bool)fill;
		}

		public static void Show(string placementId, ShowOptions showOptions)
		{
			Debug.Log("Unity Ads: showed " + placementId);
			if (showOptions != null && showOptions.resultCallback != null) showOptions.resultCallback(ShowResult.Finished);
		}
	}
}
