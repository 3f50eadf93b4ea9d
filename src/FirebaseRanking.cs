/*
 * Reads the ranking node once and passes its children's values to success as a list of Firebase ID
 * strings, in the order the database returns them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZenneNix;

/// <summary>
/// 世界ランキング。サーバーが ranking に上位から並べた Firebase ID を置いている。
/// </summary>
public static class FirebaseRanking {

	/// <summary>
	/// 応答とタイムアウト (5秒) の先に来たほうで決まる。
	/// </summary>
	public static void GetRankingIds(Action<List<string>> success, Action failed) {
		var asyncTimeOut = new AsyncTimeout(failed);
		FirebasePath.GetRankingRef().GetValueAsync().ContinueWith(task => {
			// The response may call success or failed only when TrySetCompleted returns true;
			// otherwise it is dropped.
			if (!asyncTimeOut.TrySetCompleted()) {
				return;
			}
			if (task.IsFaulted) {
				Debug.Log("GetRankingIds Failed");
				failed();
				return;
			}
			var ids = new List<string>();
			foreach (var child in task.Result.Children) {
				ids.Add((string)child.GetValue(true));
			}
			success(ids);
		});
	}
}
