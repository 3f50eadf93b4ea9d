/*
 * Wraps Firebase Auth sign-in. The current user is read straight from the default FirebaseAuth
 * instance, and both sign-in methods report through onSuccess or onFailed from the task
 * continuation. The Facebook path also stores the Firebase-to-Facebook ID link through FirebaseIO
 * before it reports success.
 */
using System;
using Firebase.Auth;
using UnityEngine;

/// <summary>
/// Firebase へのサインイン。起動時は匿名、Facebook ログイン後は Facebook のアカウントで入る。
/// </summary>
public static class FirebaseLogin {

	/// <summary>
	/// サインインしていなければ null。
	/// </summary>
	public static FirebaseUser CurrentUser() {
		return FirebaseAuth.DefaultInstance.CurrentUser;
	}

	/// <summary>
	/// サインインしていなければ空文字。
	/// </summary>
	public static string CurrentUserId() {
		var user = CurrentUser();
		return user == null ? string.Empty : user.UserId;
	}

	public static bool IsLogined() {
		return CurrentUser() != null;
	}

	public static void AnonymousLogin(Action onSuccess, Action onFailed) {
		FirebaseAuth.DefaultInstance.SignInAnonymouslyAsync().ContinueWith(task => {
			// A faulted or cancelled task counts as failure; the exception is only logged.
			if (task.IsFaulted || task.IsCanceled) {
				Debug.Log("Firebase anonymous login failed : " + task.Exception);
				onFailed();
				return;
			}
			onSuccess();
		});
	}

	/// <summary>
	/// Facebook のアクセストークンでサインインし、友達から見つけられるように Facebook ID を登録する。
	/// </summary>
	public static void FacebookLogin(string accessToken, string facebookUserId, Action onSuccess, Action onFailed) {
		var credential = FacebookAuthProvider.GetCredential(accessToken);
		FirebaseAuth.DefaultInstance.SignInWithCredentialAsync(credential).ContinueWith(task => {
			if (task.IsFaulted || task.IsCanceled) {
				Debug.Log("Firebase facebook login failed : " + task.Exception);
				onFailed();
				return;
			}
			// task.Result is the user this sign-in produced, so the link is stored under that
			// user's ID.
			FirebaseIO.SetFacebookId(task.Result.UserId, facebookUserId);
			onSuccess();
		});
	}
}
