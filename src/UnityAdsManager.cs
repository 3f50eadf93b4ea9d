/*
 * Wraps the Unity Ads "rewardedVideo" placement. ShowRewardedAd keeps the caller's callback and
 * shows the ad. HandleShowResult then reports true for a finished ad and false for a skipped or
 * failed one.
 */
using UnityEngine;
using System;
using UnityEngine.Advertisements;

public class UnityAdsManager : MonoBehaviour{
	private static UnityAdsManager manager = null;

    private Action<bool> resultAction;

	public static UnityAdsManager Instance(){
		if (manager == null) {
			manager = GameObject.FindGameObjectWithTag ("Manager").GetComponentInChildren<UnityAdsManager> ();
		}
		return manager;
	}
	public bool IsReady()
	{
		return Advertisement.IsReady ("rewardedVideo");
	}
    public void ShowRewardedAd(Action<bool> _resultAction)
    {
        // The callback is stored before the readiness check, so when no ad is ready it is kept but
        // never called for this request.
        resultAction = _resultAction;
        if (IsReady())
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleShowResult;
            Advertisement.Show("rewardedVideo", options);
        }
    }

    private void HandleShowResult(ShowResult result)
    {
        // A result outside these three cases calls nothing.
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                if (resultAction != null)
                    resultAction(true);
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                if (resultAction != null)
                    resultAction(false);
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                if (resultAction != null)
                    resultAction(false);
                break;
        }
    }

}
