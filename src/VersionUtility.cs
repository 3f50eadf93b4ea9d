/*
 * Gives the app's fixed version, and fetches the newest version from the database as a
 * System.Version.
 */
using System;
using UnityEngine;

/// <summary>
/// このアプリのバージョンと、Realtime Database の version にある最新のバージョン。
/// </summary>
public static class VersionUtility {

	const string AppVersion = "1.2.0";

	public static Version GetCurrentAppVersion() {
		return new Version(AppVersion);
	}

	/// <summary>
	/// 読めないか、バージョンの形でなければ error。
	/// </summary>
	public static void GetLatestAppVersion(Action<Version> onLatestVersion, Action error) {
		FirebasePath.GetVersionRef().GetValueAsync().ContinueWith(task => {
			Version latest;
			// A stored value such as 2 reads back as "2", which Version.TryParse rejects because
			// it needs at least a major and a minor part, so it goes to error. "1.3.0" parses.
			if (task.IsFaulted || !task.Result.Exists || !Version.TryParse(task.Result.GetValue(true).ToString(), out latest)) {
				Debug.Log("GetLatestAppVersion Failed");
				error();
				return;
			}
			onLatestVersion(latest);
		});
	}
}
