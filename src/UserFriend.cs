using UnityEngine;

/// <summary>
/// 友達・ランキングの1人分。名前とレートは FriendCell が Firebase から埋める。
/// </summary>
public class UserFriend {

	public string firebaseId;
	public string name;
	public int rating;
	public Texture2D profile;

	public UserFriend(string firebaseId) {
		this.firebaseId = firebaseId;
	}
}
