// Stand-in for the AppLovin plug-in: a rewarded ad loads at once (none if services.json "ads" has "appLovin": false) and shows; events go as onAppLovinEventReceived to the listener object.
using System.Collections.Generic;
using UnityEngine;

public static class AppLovin
{
	static string listener;
	static bool loaded;

	public static void SetSdkKey(string sdkKey) { }
	public static void InitializeSdk() { }
	public static void SetUnityAdListener(string gameObjectToNotify) { listener = gameObjectToNotify; }

	public static bool IsIncentInterstitialReady() { return loaded; }

	public static void LoadRewardedInterstitial()
	{
		var fill = Stubs.ServiceData.Section("ads")["appLovin"];
		loaded = fill == null || (bool)fill;
		Notify(loaded ? "LOADEDREWARDED" : "LOADREWARDEDFAILED");
	}

	public static void ShowRewardedInterstitial()
	{
		if (!loaded) return;
		loaded = false;
		Notify("REWARDAPPROVEDINFO");
		Notify("HIDDENREWARDED");
	}

	public static void TrackEvent(string eventType, IDictionary<string, string> parameters)
	{
		var line = "AppLovin: " + eventType;
		foreach (var p in parameters) line += " " + p.Key + "=" + p.Value;
		System.Console.Error.WriteLine(line);
	}

	static void Notify(string ev)
	{
		var target = listener == null ? null : GameObject.Find(listener);
		if (target != null) target.SendMessage("onAppLovinEventReceived", ev);
	}
}
