/*
 * Keeps the player's name in PlayerPrefs under one key, plus two profile textures. The big one
 * gets a blank 200×200 texture in Awake when the scene assigns none. The small one stays null
 * until SetProfileImage is called with isBig false.
 */
using UnityEngine;

/// <summary>
/// プレイヤーの名前とプロフィール画像。名前は端末に保存する。
/// </summary>
public class UserInfoManager : MonoBehaviour {

	private static UserInfoManager manager;
	public static UserInfoManager Instance() {
		if (manager == null) {
			manager = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<UserInfoManager>();
		}
		return manager;
	}

	const string UserNameKey = "UserInfoManager.UserNameKey";

	/// <summary>
	/// 対戦画面などに出す画像。Facebook ログインまではシーンの既定の画像。
	/// </summary>
	public Texture2D profileBigImageTexture;

	/// <summary>
	/// アップロード用の小さい画像 (TextureScaleAdjuster が作る)。
	/// </summary>
	public Texture2D profileSmallImageTexture { get; private set; }

	void Awake() {
		if (profileBigImageTexture == null) {
			profileBigImageTexture = new Texture2D(200, 200);
		}
	}

	public bool HasUserName() {
		// A stored empty string counts as no name, just like a missing key, because both read back
		// as the "" default.
		return PlayerPrefs.GetString(UserNameKey, "") != "";
	}

	public string GetUserName() {
		return PlayerPrefs.GetString(UserNameKey, "");
	}

	public void SetUserName(string name) {
		PlayerPrefs.SetString(UserNameKey, name);
	}

	/// <summary>
	/// isBig が true なら大きい画像、false なら小さい画像を差し替える。
	/// </summary>
	public void SetProfileImage(Texture2D texture, bool isBig) {
		if (isBig) {
			profileBigImageTexture = texture;
		} else {
			profileSmallImageTexture = texture;
		}
	}
}
