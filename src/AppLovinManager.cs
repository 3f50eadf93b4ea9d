/*
 * Shows rewarded ads through AppLovin and falls back to UnityAdsManager when AppLovin has none
 * ready. Start sets up the SDK, names this GameObject as the target of onAppLovinEventReceived,
 * and preloads an ad. The handler retries failed loads and preloads again after each ad closes.
 */
using UnityEngine;
using System;

public class AppLovinManager : MonoBehaviour{
	private static AppLovinManager manager = null;

    private Action<bool> resultMovie;
    
	public static AppLovinManager Instance(){
		if (manager == null) {
			manager = GameObject.FindGameObjectWithTag ("Manager").GetComponentInChildren<AppLovinManager> ();
		}
		return manager;
	}

	void Start()
	{
		AppLovin.SetSdkKey("YOUR_APPLOVIN_SDK_KEY");
		AppLovin.InitializeSdk();
		AppLovin.SetUnityAdListener (gameObject.name);
		AppLovin.LoadRewardedInterstitial ();
	}
	private bool IsAppLovinReady()
	{
		return AppLovin.IsIncentInterstitialReady ();
	}
	public bool IsReady()
	{
		if (IsAppLovinReady ()) {
			return true;
		}
		// Counts as ready if either network can show an ad.
		return UnityAdsManager.Instance ().IsReady ();
	}

    public void Show(Action<bool> complete)
    {
        
        // The callback is stored only on the AppLovin path, and if neither network is ready,
        // complete is never called.
        if (IsAppLovinReady())
        {
            resultMovie = complete;
            AppLovin.ShowRewardedInterstitial();
        }
        else if (UnityAdsManager.Instance().IsReady())
        {
            UnityAdsManager.Instance().ShowRewardedAd(complete);
        }
    }
    void onAppLovinEventReceived( string ev )
	{
        if (ev.Contains( "REWARDAPPROVEDINFO" ))
        {
            Debug.Log("REWARDAPPROVEDINFO");
            // A reward was approved and granted by the user
        }
        else if (ev.Contains("LOADEDREWARDED"))
        {
            Debug.Log("LOADEDREWARDED");            // An ad was loaded and ready to be displayed
        }
        else if (ev.Contains("LOADREWARDEDFAILED"))
        {
            Debug.Log("LOADREWARDEDFAILED " + ev);
            // Invoke calls Load below by name after five seconds, retrying the failed load.
            Invoke("Load", 5.0f);
            // An ad failed to load
        }
        else if (ev.Contains("HIDDENREWARDED"))
        {
            // Success is reported whenever the ad is hidden, whether or not a reward-approved
            // event came first.
            if (resultMovie != null)
            {
                resultMovie(true);
            }
            AppLovin.LoadRewardedInterstitial();
            Debug.Log("HIDDENREWARDED");
            // A rewarded video was closed, preload the next ad
        }
    }
    
    void Load()
    {
        AppLovin.LoadRewardedInterstitial();
    }
}
