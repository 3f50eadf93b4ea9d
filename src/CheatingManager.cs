using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Checks the device clock: the latest time seen is saved, and a clock set back before it
/// (checked at start and on every return from the background) counts as time cheating, so the
/// ad wait of AdsTimeManager cannot be skipped by moving the clock forward and back.
/// </summary>
public class CheatingManager : MonoBehaviour {
	private static CheatingManager manager = null;
	public static CheatingManager Instance(){
		if (manager == null) {
			manager = GameObject.FindGameObjectWithTag ("Manager").GetComponentInChildren<CheatingManager>();
		}
		return manager;
	}

	const string LatestTimeKey = "CheatingManager.LatestTimeKey";
	// 時刻合わせのずれはこの分まで許す。
	const int AllowMinutes = 5;

	// 最初の確認（Start）が終わるまでは確認中。
	bool isChecking = true;
	bool isTimeCheating = false;

	public bool IsCheckingTimeCheating(){
		return isChecking;
	}

	public bool IsTimeCheating(){
		return isTimeCheating;
	}

	void Start(){
		Check ();
	}

	void OnApplicationPause(bool pause){
		if (pause) {
			SaveLatest (DateTime.Now);
		} else {
			Check ();
		}
	}

	void OnApplicationQuit(){
		SaveLatest (DateTime.Now);
	}

	void Check(){
		isChecking = true;
		DateTime now = DateTime.Now;
		isTimeCheating = now.AddMinutes (AllowMinutes) < LoadLatest ();
		SaveLatest (now);
		isChecking = false;
	}

	DateTime LoadLatest(){
		if (ObscuredPrefs.HasKey (LatestTimeKey)) {
			return DateTime.FromBinary (Convert.ToInt64 (ObscuredPrefs.GetString (LatestTimeKey)));
		}
		return DateTime.MinValue;
	}

	/// <summary>
	/// Only a later time is written, so a clock that was set back keeps being caught.
	/// </summary>
	void SaveLatest(DateTime time){
		if (time > LoadLatest ()) {
			ObscuredPrefs.SetString (LatestTimeKey, time.ToBinary ().ToString ());
		}
	}
}
