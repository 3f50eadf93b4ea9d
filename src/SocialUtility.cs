/*
 * Wraps NativeSocial for invites and shares. The LINE and Facebook invites carry the invitation
 * link. The Facebook and Twitter posts carry a share message with the store page link. The
 * parameterless overloads pass null for every callback argument.
 */
using System;
using Facebook.Unity;
using SocialLibrary;

/// <summary>
/// SNS への招待とシェア。ネイティブのプラグイン (SocialLibrary) に渡す。
/// 結果は gameObjectName のオブジェクトの callbackMethodName に "Result: Succeed" などの文字列で返る。
/// </summary>
public static class SocialUtility {

	const string SucceedResult = "Result: Succeed";

	const string InvitationMessage = "Let's play MONOTONE together!";
	const string ShareMessage = "I'm playing MONOTONE, the block battle game!";
	/// <summary>
	/// Both parts are constants, so AppSettings.androidId must be a const for this to compile.
	/// </summary>
	const string StoreURL = "https://play.google.com/store/apps/details?id=" + AppSettings.androidId;

	/// <summary>
	/// Facebook に接続しているか。
	/// </summary>
	public static bool IsPossibleFacebookInvite() {
		return FB.IsLoggedIn;
	}

	/// <summary>
	/// LINE アプリを開いて招待を送る。結果は返らない。
	/// </summary>
	public static void LineInvite() {
		NativeSocial.Post("line", InvitationMessage + " " + URLSchemeUtility.InvitationURL(), null, null, null);
	}

	public static void FacebookInvite() {
		FacebookInvite(null);
	}

	/// <summary>
	/// 成功したときだけ onSuccess を呼ぶ。
	/// </summary>
	public static void FacebookInvite(Action onSuccess) {
		// Only the exact success string calls onSuccess; any other result, including a failure, is
		// ignored.
		NativeSocial.Invite("facebook", URLSchemeUtility.InvitationURL(), result => {
			if (result == SucceedResult && onSuccess != null) {
				onSuccess();
			}
		});
	}

	public static void FacebookShare() {
		FacebookShare(null, null);
	}

	public static void FacebookShare(string gameObjectName, string callbackMethodName) {
		NativeSocial.Post("facebook", ShareMessage + " " + StoreURL, null, gameObjectName, callbackMethodName);
	}

	public static void TwitterShare() {
		TwitterShare(null, null);
	}

	public static void TwitterShare(string gameObjectName, string callbackMethodName) {
		NativeSocial.Post("twitter", ShareMessage + " " + StoreURL, null, gameObjectName, callbackMethodName);
	}
}
