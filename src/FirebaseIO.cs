/*
 * Writes the player's own fields under users/{id} and the Facebook lookup entries, using
 * references from FirebasePath. Each write is started with SetValueAsync and its task is not
 * awaited, so callers get no result or error. SetFacebookId fills facebook/{facebookId}, which
 * SetUserFacebookFriends later reads to turn a friend's Facebook ID into a Firebase ID.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 自分のユーザー情報を Realtime Database に書く。サインインしていなければ何もしない。
/// </summary>
public static class FirebaseIO {

	/// <summary>
	/// 課金で得たコインの枚数。
	/// </summary>
	public static void ChangeCoin(int chargeCoin) {
		if (!FirebaseLogin.IsLogined()) {
			return;
		}
		FirebasePath.GetUserIdRef(FirebaseLogin.CurrentUserId()).Child("coin").SetValueAsync(chargeCoin);
	}

	public static void ChangeName(string name) {
		if (!FirebaseLogin.IsLogined()) {
			return;
		}
		FirebasePath.GetUserIdRef(FirebaseLogin.CurrentUserId()).Child("name").SetValueAsync(name);
	}

	/// <summary>
	/// users/{id}/facebook と、Facebook ID から引く facebook/{facebookId} を書く。
	/// </summary>
	public static void SetFacebookId(string firebaseUserId, string facebookUserId) {
		// Unlike ChangeCoin and ChangeName, this has no sign-in check; both IDs come from the
		// caller.
		FirebasePath.GetUserIdRef(firebaseUserId).Child("facebook").SetValueAsync(facebookUserId);
		FirebasePath.GetFacebookIdRef(facebookUserId).SetValueAsync(firebaseUserId);
	}

	/// <summary>
	/// このゲームを遊んでいる Facebook の友達を friends/{友達の firebaseId} = 友達の facebookId として書く。
	/// まだ Firebase にいない友達は飛ばす。
	/// </summary>
	public static void SetUserFacebookFriends(string firebaseUserId, List<string> facebookFriendIds) {
		var friendsRef = FirebasePath.GetUserIdRef(firebaseUserId).Child("friends");
		foreach (var facebookId in facebookFriendIds) {
			// Each friend gets its own read, and the reads finish independently, so entries are
			// written in no fixed order. An empty list writes nothing.
			FirebasePath.GetFacebookIdRef(facebookId).GetValueAsync().ContinueWith(task => {
				if (task.IsFaulted || !task.Result.Exists) {
					Debug.Log("facebook friend not in firebase : " + facebookId);
					return;
				}
				// The value read here is the friend's Firebase ID, which SetFacebookId stored, and
				// it becomes the key under friends.
				friendsRef.Child((string)task.Result.GetValue(true)).SetValueAsync(facebookId);
			});
		}
	}
}
