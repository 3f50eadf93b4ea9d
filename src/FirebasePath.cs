using Firebase.Database;

/// <summary>
/// Realtime Database のパス。users/{firebaseId} にユーザー (name, rate, coin, facebook, friends)、
/// facebook/{facebookId} に Firebase ID、ranking に世界ランキング順の ID、version に最新のアプリのバージョン、
/// noLimitTimeBattle に制限時間なし対戦の期間 (start / end)。
/// </summary>
public static class FirebasePath {

	public static DatabaseReference GetUserIdRef(string firebaseId) {
		return FirebaseDatabase.DefaultInstance.GetReference("users").Child(firebaseId);
	}

	public static DatabaseReference GetFacebookIdRef(string facebookId) {
		return FirebaseDatabase.DefaultInstance.GetReference("facebook").Child(facebookId);
	}

	public static DatabaseReference GetRankingRef() {
		return FirebaseDatabase.DefaultInstance.GetReference("ranking");
	}

	public static DatabaseReference GetVersionRef() {
		return FirebaseDatabase.DefaultInstance.GetReference("version");
	}

	public static DatabaseReference GetNoLimitTimeBattleRef() {
		return FirebaseDatabase.DefaultInstance.GetReference("noLimitTimeBattle");
	}
}
