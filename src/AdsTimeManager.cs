/*
 * Allows an ad at most once every 20 minutes, keeping the last show time in ObscuredPrefs and
 * refusing while CheatingManager reports a time check in progress or time cheating. Awake loads
 * the saved time, and Show records the current one.
 */
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class AdsTimeManager : MonoBehaviour {
	private static AdsTimeManager manager = null;
	DateTime preShownTime;
	private const int LimitMinutes=20;
	string PreShownTimeKey="AdsTimeManager.OnPreShownTimeKey";
	public static AdsTimeManager Instance(){
		if (manager == null) {
			manager = GameObject.FindGameObjectWithTag ("Manager").GetComponentInChildren<AdsTimeManager>();
		}
		return manager;
	}

	void Awake(){
		Load ();
	}
	public bool IsAdsShownable(){
		if (CheatingManager.Instance ().IsCheckingTimeCheating ()) {
			return false;
		}
		if (CheatingManager.Instance ().IsTimeCheating ()) {
			return false;
		}
		// A negative span means the window has passed; for example, shown 25 minutes ago gives 20
		// - 25 = -5.
		return NextShownableTime ().TotalMinutes < 0;
	}
	public TimeSpan NextShownableTime(){
		return preShownTime.AddMinutes (LimitMinutes) - DateTime.Now;
	}
	void Load() {
		if(ObscuredPrefs.HasKey (PreShownTimeKey)){
			string strTime=ObscuredPrefs.GetString (PreShownTimeKey);
			preShownTime = DateTime.FromBinary (Convert.ToInt64 ( strTime));
		}
		else{
			// With nothing saved, MinValue makes the remaining time hugely negative, so the first
			// ad is allowed.
			preShownTime=DateTime.MinValue;
		}
	}
	public void Show() {
		preShownTime = DateTime.Now;
		ObscuredPrefs.SetString (PreShownTimeKey, DateTime.Now.ToBinary ().ToString ());

	}
}
