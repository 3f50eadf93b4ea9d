/*
 * Reads friend data from the Firebase Realtime Database under each user's node. GetFriendInfo
 * loads one user's name, rate and optional Facebook id, while GetFriendsId lists the keys under a
 * user's friends child, either for a given id or for the current user. Each read is guarded by an
 * AsyncTimeout, so a result arriving after the timeout is dropped, and a timeout after the result
 * does nothing.
 */
using System.Collections.Generic;
using Firebase.Database;
using UnityEngine;
using Firebase.Analytics;
using ZenneNix;

public class FirebaseFriend : MonoBehaviour
{
	public static void GetFriendInfo (string firebaseFriendId, System.Action<string, string, int> success, System.Action failed)
	{
		DatabaseReference rootRef = FirebasePath.GetUserIdRef (firebaseFriendId);

		var asyncTimeOut = new AsyncTimeout (failed);
		rootRef.GetValueAsync ().ContinueWith (task => {
			// Returns without calling anything when the timeout has already called failed.
			if (!asyncTimeOut.TrySetCompleted ()) {
				return;
			}

			if (task.IsFaulted) {
				Debug.Log ("GetFriendInfo Failed");
				failed ();
			} else if (!task.Result.Exists) {
				// No record for this id: the lookup fails.
				failed ();
			} else if (task.IsCompleted) {
				var snapshot = task.Result;
				string friendName = (string)snapshot.Child ("name").GetValue (true);
				// rate is read as an object and parsed through its string form, so the stored
				// value must print as a whole number; 1500 passes through as 1500.
				var rate = snapshot.Child ("rate").GetValue (true);
				// A user without a facebook child is reported with an empty Facebook id.
				if (snapshot.HasChild ("facebook")) {
					string FacebookId = (string)snapshot.Child ("facebook").GetValue (true);
					success (friendName, FacebookId, int.Parse (rate.ToString ()));
				} else {
					success (friendName, string.Empty, int.Parse (rate.ToString ()));
				}
			}
		});
	}

	public static void GetFriendsId (string firebaseId, System.Action<List<string>> success, System.Action failed)
	{
		Debug.Log ("GetFriendsId : " + firebaseId);
		var asyncTimeOut = new AsyncTimeout (failed);
		DatabaseReference rootRef = FirebasePath.GetUserIdRef (firebaseId);
		rootRef.Child ("friends").GetValueAsync ().ContinueWith (task => {
			if (!asyncTimeOut.TrySetCompleted ()) {
				return;
			}

			if (task.IsFaulted) {
				Debug.Log ("GetFriendsId Failed");
				failed ();
			} else if (task.IsCompleted) {
				var friends = new List<string> ();
				DataSnapshot snapshot = task.Result;
				Debug.Log("snapshot key : "+snapshot.Key);
				Debug.Log("snapshot json : "+snapshot.GetRawJsonValue());
				Debug.Log("snapshot exist : "+snapshot.Exists);
				Debug.Log("snapshot : "+snapshot.GetValue(true));

				var enumerator = snapshot.Children.GetEnumerator ();
				Debug.Log ("GetFriendsId Success : " + snapshot.ChildrenCount+","+snapshot.HasChildren);
				while (enumerator.MoveNext ()) {
					DataSnapshot child = enumerator.Current;
					string key = child.Key;
					Debug.Log ("GetFriendsId friend : " + key);
					string value = (string)child.GetValue (true);
					Debug.Log ("GetFriendsId friend : " + key + " ,value : " + value);
					// Only the child keys are collected, and each value is read just for logging;
					// a missing friends node has no children and so yields an empty list.
					friends.Add (key);
				}
				Debug.Log ("MoveNext finish");
				success (friends);
			}
		});
	}

	public static void GetFriendsId (System.Action<List<string>> success, System.Action failed)
	{
		// Requires a signed-in Firebase user.
		var firebaseId = FirebaseLogin.CurrentUser ().UserId;
		GetFriendsId (firebaseId, success, failed);
	}
}
